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
  ///
  /// </pre>
  /// </summary>
  [System.Xml.Serialization.XmlRoot("results")]
  public class LunSetShareResult : ApiResult {
    #region Properties
    #endregion

    #region Fields
    #endregion
  }
}
