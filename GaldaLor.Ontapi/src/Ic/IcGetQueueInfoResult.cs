/*
 * Reply object rooted at results that holds the receive and send queue details as two QueueInfo
 * children. Neither is marked Required, so either property can be null when the reply lacks that
 * element, and callers must check each one before use.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ic {
  /// <summary>
  ///  $Id$
  ///  $Date$
  ///
  /// <pre>
  ///
  /// Usage:
  ///
  /// Result Data Fields:
  ///    recv-queue-info*: QueueInfo
  ///    send-queue-info*: QueueInfo
  ///
  /// </pre>
  /// </summary>
  [XmlRoot("results")]
  public class IcGetQueueInfoResult : ApiResult {
    #region Properties

    ///<remarks/>
    [XmlElement("recv-queue-info")]
    public QueueInfo RecvQueueInfo {
      get { return RecvQueueInfoField; }
      set { RecvQueueInfoField = value; }
    }

    ///<remarks/>
    [XmlElement("send-queue-info")]
    public QueueInfo SendQueueInfo {
      get { return SendQueueInfoField; }
      set { SendQueueInfoField = value; }
    }

    #endregion

    #region Fields

    private QueueInfo RecvQueueInfoField;

    private QueueInfo SendQueueInfoField;

    #endregion
  }
}
