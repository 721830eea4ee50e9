/*
 * Reply object rooted at results whose one Required property collects each maint-abort-status-info
 * child of the maint-abort-status wrapper into an array. When the wrapper is absent the array
 * stays null, so check it before iterating.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Disk {
  /// <summary>
  ///  $Id$
  ///  $Date$
  ///
  /// <pre>
  ///
  /// Usage:
  ///
  /// Result Data Fields:
  ///    maint-abort-status[]*: maint-abort-status-info*
  ///
  /// </pre>
  /// </summary>
  [XmlRoot("results")]
  public class DiskMaintAbortResult : ApiResult {
    #region Properties

    ///<remarks/>
    [XmlArray("maint-abort-status")]
    [XmlArrayItem("maint-abort-status-info")]
    [Required]
    public MaintAbortStatusInfo[] MaintAbortStatus {
      get { return MaintAbortStatusField; }
      set { MaintAbortStatusField = value; }
    }

    #endregion

    #region Fields

    private MaintAbortStatusInfo[] MaintAbortStatusField;

    #endregion
  }
}
