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
  ///    firmware-revision: string
  ///    product-id: string
  ///    vendor-id: string
  /// </pre>
  /// </summary>
  [XmlRoot("lun-get-inquiry-info")]
  public class LunGetInquiryInfo : NaApi<LunGetInquiryInfoResult> {
    #region Properties

    ///<remarks/>
    [XmlElement("initiator-group-name")]
    [Required]
    public string InitiatorGroupName {
      // The only input, and it is required.
      get { return InitiatorGroupNameField; }
      set { InitiatorGroupNameField = value; }
    }

    #endregion

    #region Fields

    private string InitiatorGroupNameField;

    #endregion
  }
}
