/*
 * Request object, tied to IcGetQueueInfoResult by its generic argument, that carries one Required
 * virtual-interface number.
 */
using System;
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
  /// Results*:
  ///    recv-queue-info*: QueueInfo
  ///    send-queue-info*: QueueInfo
  /// </pre>
  /// </summary>
  [XmlRoot("ic-get-queue-info")]
  public class IcGetQueueInfo : NaApi<IcGetQueueInfoResult> {
    #region Properties

    ///<remarks/>
    [XmlElement("virtual-interface")]
    [Required]
    [Range(0, 4294967295)]
    public long? VirtualInterface {
      // Typed as a nullable long because its declared upper bound of 4294967295 exceeds
      // int.MaxValue; null means not yet set.
      get { return VirtualInterfaceField; }
      set { VirtualInterfaceField = value; }
    }

    #endregion

    #region Fields

    private long? VirtualInterfaceField;

    #endregion
  }
}
