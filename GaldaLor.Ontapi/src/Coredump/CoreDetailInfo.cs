/*
 * Carries the details of one saved core dump as an XmlSerializer-mapped object. Only Attempts and
 * IsPartial pair with Specified flags raised by their setters. The other seven properties are
 * marked Required and simply store and return their nullable or string backing fields.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Coredump {
  /// <summary>
  /// $Release$
  /// $Date$
  /// </summary>
  [XmlRoot("core-detail-info")]
  public class CoreDetailInfo : NaSerializable {
    #region Properties

    ///<remarks/>
    [XmlElement("attempts")]
    [Range(0, 2147483647)]
    public int? Attempts {
      // Attempts is optional: assigning any value, null included, sets AttemptsSpecified, while
      // reading leaves the flag false if the attempts element is absent.
      get { return AttemptsField; }
      set {
        AttemptsField = value;
        AttemptsSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean AttemptsSpecified;

    ///<remarks/>
    [XmlElement("coreid")]
    [Range(0.0, 9.2233720368547758E+18)]
    [Required]
    public Nullable<decimal> Coreid {
      // Coreid is a nullable decimal with a declared range up to about 9.22E+18, and its setter
      // raises no flag. A null here means the value was never set or parsed, even though the
      // marker calls it Required.
      get { return CoreidField; }
      set { CoreidField = value; }
    }

    ///<remarks/>
    [XmlElement("corename")]
    [Required]
    public string Corename {
      get { return CorenameField; }
      set { CorenameField = value; }
    }

    ///<remarks/>
    [XmlElement("is-partial")]
    public Nullable<bool> IsPartial {
      get { return IsPartialField; }
      set {
        IsPartialField = value;
        IsPartialSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean IsPartialSpecified;

    ///<remarks/>
    [XmlElement("is-saved")]
    [Required]
    public Nullable<bool> IsSaved {
      get { return IsSavedField; }
      set { IsSavedField = value; }
    }

    ///<remarks/>
    [XmlElement("os-version")]
    [Required]
    public string OsVersion {
      get { return OsVersionField; }
      set { OsVersionField = value; }
    }

    ///<remarks/>
    [XmlElement("panic-string")]
    [Required]
    public string PanicString {
      get { return PanicStringField; }
      set { PanicStringField = value; }
    }

    ///<remarks/>
    [XmlElement("panic-time")]
    [Range(0, 2147483647)]
    [Required]
    public Nullable<int> PanicTime {
      // PanicTime and Sysid are nullable ints whose declared range runs from 0 to int.MaxValue, so
      // negative values fall outside it.
      get { return PanicTimeField; }
      set { PanicTimeField = value; }
    }

    ///<remarks/>
    [XmlElement("sysid")]
    [Range(0, 2147483647)]
    [Required]
    public Nullable<int> Sysid {
      get { return SysidField; }
      set { SysidField = value; }
    }

    #endregion

    #region Fields

    private Nullable<int> AttemptsField;

    private Nullable<decimal> CoreidField;

    private string CorenameField;

    private Nullable<bool> IsPartialField;

    private Nullable<bool> IsSavedField;

    private string OsVersionField;

    private string PanicStringField;

    private Nullable<int> PanicTimeField;

    private Nullable<int> SysidField;
    #endregion
  }
}
