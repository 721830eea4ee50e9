/*
 * Reply object rooted at results that holds one Required actual-size value as a nullable decimal
 * with a declared range of 0 to about 9.22E+18. Null means the reply carried no actual-size
 * element.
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
  /// Result Data Fields:
  ///    actual-size: IntegerType
  ///
  /// </pre>
  /// </summary>
  [XmlRoot("results")]
  public class LunCreateBySizeResult : ApiResult {
    #region Properties

    ///<remarks/>
    [XmlElement("actual-size")]
    [Range(0.0, 9.2233720368547758E+18)]
    [Required]
    public Nullable<decimal> ActualSize {
      get { return ActualSizeField; }
      set { ActualSizeField = value; }
    }
    #endregion

    #region Fields

    private Nullable<decimal> ActualSizeField;
    #endregion
  }
}
