/*
 * Request object for creating a LUN of a given size at a path, paired with LunCreateBySizeResult.
 * Path and Size are Required; Ostype and SpaceReservationEnabled are optional.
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
  ///    actual-size: IntegerType
  /// </pre>
  /// </summary>
  [XmlRoot("lun-create-by-size")]
  public class LunCreateBySize : NaApi<LunCreateBySizeResult> {
    #region Properties

    ///<remarks/>
    [XmlElement("ostype")]
    public string Ostype {
      get { return OstypeField; }
      set { OstypeField = value; }
    }

    ///<remarks/>
    [XmlElement("path")]
    [Required]
    public string Path {
      get { return PathField; }
      set { PathField = value; }
    }

    /// <summary>
    /// Size is a nullable decimal with a declared range up to about 9.22E+18, well beyond int, and
    /// it has no Specified flag, so null means unset.
    /// </summary>
    [XmlElement("size")]
    [Range(0.0, 9.2233720368547758E+18)]
    [Required]
    public Nullable<decimal> Size {
      get { return SizeField; }
      set { SizeField = value; }
    }

    ///<remarks/>
    [XmlElement("space-reservation-enabled")]
    public Nullable<bool> SpaceReservationEnabled {
      get { return SpaceReservationEnabledField; }
      set {
        // Any assignment, false or null included, marks space-reservation-enabled for output.
        SpaceReservationEnabledField = value;
        SpaceReservationEnabledSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean SpaceReservationEnabledSpecified;

    #endregion

    #region Fields

    private string OstypeField;

    private string PathField;

    private Nullable<decimal> SizeField;

    private Nullable<bool> SpaceReservationEnabledField;
    #endregion
  }
}
