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
  ///    conflicting-luns[]*: conflicting-luns-list*
  /// </pre>
  /// </summary>
  [XmlRoot("lun-config-check-alua-conflicts-info")]
  public class LunConfigCheckAluaConflictsInfo : NaApi<LunConfigCheckAluaConflictsInfoResult> {
    #region Properties
    #endregion

    #region Fields
    #endregion
  }
}
