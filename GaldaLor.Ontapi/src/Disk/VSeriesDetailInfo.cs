/*
 * Describes two parallel storage paths, primary and alternate, of one array LUN as an
 * XmlSerializer-mapped object. Each path has the same set of properties: array port and controller
 * port WWNs, an optional array switch port WWN, a LUN number, a switch name and a switch port. A
 * single ProductId is shared by both paths. The two switch ports are the only members with
 * Specified flags; every other property just stores and returns its backing field.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Disk {
  /// <summary>
  ///  $Id$
  ///  $Date$
  ///
  /// <pre>
  /// </pre>
  /// </summary>
  [XmlRoot("v-series-detail-info")]
  public class VSeriesDetailInfo : NaSerializable {
    #region Properties

    ///<remarks/>
    [XmlElement("alternate-array-port-wwn")]
    [Required]
    public string AlternateArrayPortWwn {
      get { return AlternateArrayPortWwnField; }
      set { AlternateArrayPortWwnField = value; }
    }

    ///<remarks/>
    [XmlElement("alternate-array-switch-port-wwn")]
    public string AlternateArraySwitchPortWwn {
      get { return AlternateArraySwitchPortWwnField; }
      set { AlternateArraySwitchPortWwnField = value; }
    }

    ///<remarks/>
    [XmlElement("alternate-controller-port-wwn")]
    [Required]
    public string AlternateControllerPortWwn {
      get { return AlternateControllerPortWwnField; }
      set { AlternateControllerPortWwnField = value; }
    }

    ///<remarks/>
    [XmlElement("alternate-lun-number")]
    [Required]
    public long? AlternateLunNumber {
      // LUN numbers are nullable longs marked Required, with no Specified flag and no declared
      // range, so null here means the value was never set or read.
      get { return AlternateLunNumberField; }
      set { AlternateLunNumberField = value; }
    }

    ///<remarks/>
    [XmlElement("alternate-switch-name")]
    public string AlternateSwitchName {
      get { return AlternateSwitchNameField; }
      set { AlternateSwitchNameField = value; }
    }

    /// <summary>
    /// Alternate switch port number.
    /// </summary>
    [XmlElement("alternate-switch-port")]
    [Range(0, 1024)]
    public int? AlternateSwitchPort {
      get { return AlternateSwitchPortField; }
      set {
        AlternateSwitchPortField = value;
        // Raising the flag on every assignment lets a caller send the port only when it is known;
        // assigning null still marks it specified. The declared range is 0 to 1024, so a value
        // such as 1025 lies outside it, yet the setter stores it unchecked.
        AlternateSwitchPortSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean AlternateSwitchPortSpecified;

    ///<remarks/>
    [XmlElement("primary-array-port-wwn")]
    [Required]
    public string PrimaryArrayPortWwn {
      get { return PrimaryArrayPortWwnField; }
      set { PrimaryArrayPortWwnField = value; }
    }

    ///<remarks/>
    [XmlElement("primary-array-switch-port-wwn")]
    public string PrimaryArraySwitchPortWwn {
      get { return PrimaryArraySwitchPortWwnField; }
      set { PrimaryArraySwitchPortWwnField = value; }
    }

    ///<remarks/>
    [XmlElement("primary-controller-port-wwn")]
    [Required]
    public string PrimaryControllerPortWwn {
      get { return PrimaryControllerPortWwnField; }
      set { PrimaryControllerPortWwnField = value; }
    }

    ///<remarks/>
    [XmlElement("primary-lun-number")]
    [Required]
    public long? PrimaryLunNumber {
      get { return PrimaryLunNumberField; }
      set { PrimaryLunNumberField = value; }
    }

    ///<remarks/>
    [XmlElement("primary-switch-name")]
    public string PrimarySwitchName {
      get { return PrimarySwitchNameField; }
      set { PrimarySwitchNameField = value; }
    }

    /// <summary>
    /// Primary switch port number.
    /// </summary>
    [XmlElement("primary-switch-port")]
    [Range(0, 1024)]
    public int? PrimarySwitchPort {
      get { return PrimarySwitchPortField; }
      set {
        PrimarySwitchPortField = value;
        // Mirrors the alternate switch port with the same 0 to 1024 range and the same flag rule,
        // so keep both in step if either changes.
        PrimarySwitchPortSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean PrimarySwitchPortSpecified;

    ///<remarks/>
    [XmlElement("product-id")]
    [Required]
    public string ProductId {
      // ProductId is shared by both paths rather than split into primary and alternate fields.
      get { return ProductIdField; }
      set { ProductIdField = value; }
    }

    #endregion

    #region Fields

    /// <summary>
    /// XmlSerializer does not serialize these private fields; the order of the output follows the
    /// public property declarations above.
    /// </summary>
    private string AlternateArrayPortWwnField;

    private string AlternateArraySwitchPortWwnField;

    private string AlternateControllerPortWwnField;

    private long? AlternateLunNumberField;

    private string AlternateSwitchNameField;

    private int? AlternateSwitchPortField;

    private string PrimaryArrayPortWwnField;

    private string PrimaryArraySwitchPortWwnField;

    private string PrimaryControllerPortWwnField;

    private long? PrimaryLunNumberField;

    private string PrimarySwitchNameField;

    private int? PrimarySwitchPortField;

    private string ProductIdField;
    #endregion
  }
}
