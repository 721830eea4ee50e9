/*
 * Reply object rooted at results that gathers each conflicting-luns-list child of the
 * conflicting-luns wrapper into an array. The property is optional, so a reply without the wrapper
 * leaves it null, which differs from the empty array produced when the wrapper has no children.
 */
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
  ///    conflicting-luns[]*: conflicting-luns-list*
  ///
  /// </pre>
  /// </summary>
  [XmlRoot("results")]
  public class LunConfigCheckAluaConflictsInfoResult : ApiResult {
    #region Properties

    ///<remarks/>
    [XmlArray("conflicting-luns")]
    [XmlArrayItem("conflicting-luns-list")]
    public ConflictingLunsList[] ConflictingLuns {
      get { return ConflictingLunsField; }
      set { ConflictingLunsField = value; }
    }

    #endregion

    #region Fields

    private ConflictingLunsList[] ConflictingLunsField;

    #endregion
  }
}
