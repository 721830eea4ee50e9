/*
 * Request object for a file path's space reservation settings, tied to an empty result type. Path
 * is Required, while the two settings are optional.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73 {
  /// <summary>
  ///  $Id$
  ///  $Date$
  ///
  /// <pre>
  ///
  /// Usage:
  ///
  /// Results*:
  /// </pre>
  /// </summary>
  [XmlRoot("file-set-space-reservation-info")]
  public class FileSetSpaceReservationInfo : NaApi<FileSetSpaceReservationInfoResult> {
    #region Properties

    ///<remarks/>
    [XmlElement("is-fill-enabled")]
    public string IsFillEnabled {
      // IsFillEnabled is a plain string and not a nullable bool, so it has no Specified flag and
      // is left out only when it is null.
      get { return IsFillEnabledField; }
      set { IsFillEnabledField = value; }
    }

    ///<remarks/>
    [XmlElement("is-overwrite-enabled")]
    public Nullable<bool> IsOverwriteEnabled {
      get { return IsOverwriteEnabledField; }
      set {
        // Any assignment, null included, sets IsOverwriteEnabledSpecified, and that flag decides
        // whether is-overwrite-enabled is written.
        IsOverwriteEnabledField = value;
        IsOverwriteEnabledSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean IsOverwriteEnabledSpecified;

    ///<remarks/>
    [XmlElement("path")]
    [Required]
    public string Path {
      get { return PathField; }
      set { PathField = value; }
    }

    #endregion

    #region Fields

    private string IsFillEnabledField;

    private Nullable<bool> IsOverwriteEnabledField;

    private string PathField;

    #endregion
  }
}
