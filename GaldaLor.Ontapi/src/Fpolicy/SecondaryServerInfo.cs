/*
 * Wraps one secondary server address for XmlSerializer. The Required ServerIp property maps to a
 * server-ip element of the IpAddress type from the Vfiler namespace, which is why that namespace
 * is imported.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
using GaldaLor.Ontapi.Filer.Vfiler;

namespace GaldaLor.Ontapi.Filer.Fpolicy {
  /// <summary>
  ///  $Id$
  ///  $Date$
  ///
  /// <pre>
  ///
  /// Usage:
  ///
  /// Results*:
  ///    server-ip*: IpAddress
  /// </pre>
  /// </summary>
  [XmlRoot("secondary-server-info")]
  public class SecondaryServerInfo : NaSerializable {
    #region Properties

    ///<remarks/>
    [XmlElement("server-ip")]
    [Required]
    public IpAddress ServerIp {
      get { return ServerIpField; }
      set { ServerIpField = value; }
    }

    #endregion

    #region Fields

    private IpAddress ServerIpField;

    #endregion
  }
}
