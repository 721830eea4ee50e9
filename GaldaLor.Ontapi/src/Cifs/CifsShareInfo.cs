/*
 * Models one CIFS share as an XmlSerializer-mapped object holding its names, masks, user limit and
 * flag settings. String properties only store and return their backing field, while every nullable
 * number or flag property also sets a matching public Specified field on each assignment.
 * XmlSerializer treats a public bool named after a member plus Specified as the switch for whether
 * that element is written, so a share built in code sends only the optional settings that were
 * assigned. ShareName and MountPoint are the two properties marked Required.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Cifs {
  /// <summary>
  ///  $Id$
  ///  $Date$
  ///
  /// <pre>
  /// </pre>
  /// </summary>
  [XmlRoot("cifs-share-info")]
  public class CifsShareInfo : NaSerializable {
    #region Properties

    ///<remarks/>
    [XmlElement("caching")]
    public string Caching {
      get { return CachingField; }
      set { CachingField = value; }
    }

    ///<remarks/>
    [XmlElement("description")]
    public string Description {
      get { return DescriptionField; }
      set { DescriptionField = value; }
    }

    ///<remarks/>
    [XmlElement("dir-umask")]
    public Nullable<long> DirUmask {
      get { return DirUmaskField; }
      set {
        // Raising the flag in the setter means any assignment, null included, marks dir-umask as
        // present. XmlSerializer also goes through this setter when reading, so a parsed share has
        // the flag true whenever dir-umask appeared in the XML.
        DirUmaskField = value;
        DirUmaskSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean DirUmaskSpecified;

    ///<remarks/>
    [XmlElement("file-umask")]
    public Nullable<long> FileUmask {
      get { return FileUmaskField; }
      set {
        FileUmaskField = value;
        FileUmaskSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean FileUmaskSpecified;

    ///<remarks/>
    [XmlElement("forcegroup")]
    public string Forcegroup {
      get { return ForcegroupField; }
      set { ForcegroupField = value; }
    }

    ///<remarks/>
    [XmlElement("is-symlink-strict-security")]
    public Nullable<bool> IsSymlinkStrictSecurity {
      get { return IsSymlinkStrictSecurityField; }
      set {
        IsSymlinkStrictSecurityField = value;
        IsSymlinkStrictSecuritySpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean IsSymlinkStrictSecuritySpecified;

    ///<remarks/>
    [XmlElement("is-vol-offline")]
    public Nullable<bool> IsVolOffline {
      get { return IsVolOfflineField; }
      set {
        IsVolOfflineField = value;
        IsVolOfflineSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean IsVolOfflineSpecified;

    ///<remarks/>
    [XmlElement("is-vscan")]
    public Nullable<bool> IsVscan {
      get { return IsVscanField; }
      set {
        IsVscanField = value;
        IsVscanSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean IsVscanSpecified;

    ///<remarks/>
    [XmlElement("is-vscanread")]
    public Nullable<bool> IsVscanread {
      get { return IsVscanreadField; }
      set {
        IsVscanreadField = value;
        IsVscanreadSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean IsVscanreadSpecified;

    ///<remarks/>
    [XmlElement("is-widelink")]
    public Nullable<bool> IsWidelink {
      get { return IsWidelinkField; }
      set {
        IsWidelinkField = value;
        IsWidelinkSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean IsWidelinkSpecified;

    ///<remarks/>
    [XmlElement("maxusers")]
    public Nullable<long> Maxusers {
      // As with the masks, an explicit assignment of zero or null still sets MaxusersSpecified,
      // because the flag follows the assignment and not the value.
      get { return MaxusersField; }
      set {
        MaxusersField = value;
        MaxusersSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean MaxusersSpecified;

    ///<remarks/>
    [XmlElement("mount-point")]
    [Required]
    public string MountPoint {
      get { return MountPointField; }
      set { MountPointField = value; }
    }

    ///<remarks/>
    [XmlElement("share-name")]
    [Required]
    public string ShareName {
      get { return ShareNameField; }
      set { ShareNameField = value; }
    }

    ///<remarks/>
    [XmlElement("umask")]
    public Nullable<long> Umask {
      get { return UmaskField; }
      set {
        UmaskField = value;
        UmaskSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean UmaskSpecified;

    #endregion

    #region Fields

    /// <summary>
    /// The backing fields hold data only; the Specified flags sit beside their properties as public
    /// fields so that XmlSerializer can see them.
    /// </summary>
    private string CachingField;

    private string DescriptionField;

    private Nullable<long> DirUmaskField;

    private Nullable<long> FileUmaskField;

    private string ForcegroupField;

    private Nullable<bool> IsSymlinkStrictSecurityField;

    private Nullable<bool> IsVolOfflineField;

    private Nullable<bool> IsVscanField;

    private Nullable<bool> IsVscanreadField;

    private Nullable<bool> IsWidelinkField;

    private Nullable<long> MaxusersField;

    private string MountPointField;

    private string ShareNameField;

    private Nullable<long> UmaskField;
    #endregion
  }
}
