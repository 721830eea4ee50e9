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
  /// </pre>
  /// </summary>
  [XmlRoot("results")]
  public class FileSetSpaceReservationInfoResult : ApiResult {
    #region Properties
    #endregion

    #region Fields
    #endregion
  }
}
