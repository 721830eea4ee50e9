/*
 * Reply object rooted at results with three Required string properties, firmware-revision,
 * product-id and vendor-id, each only storing and returning its backing field. Nothing in this
 * class enforces the Required marker, so a reply that lacks one of these elements leaves that
 * property null.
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
  ///    firmware-revision: string
  ///    product-id: string
  ///    vendor-id: string
  ///
  /// </pre>
  /// </summary>
  [XmlRoot("results")]
  public class LunGetInquiryInfoResult : ApiResult {
    #region Properties

    ///<remarks/>
    [XmlElement("firmware-revision")]
    [Required]
    public string FirmwareRevision {
      get { return FirmwareRevisionField; }
      set { FirmwareRevisionField = value; }
    }

    ///<remarks/>
    [XmlElement("product-id")]
    [Required]
    public string ProductId {
      get { return ProductIdField; }
      set { ProductIdField = value; }
    }

    ///<remarks/>
    [XmlElement("vendor-id")]
    [Required]
    public string VendorId {
      get { return VendorIdField; }
      set { VendorIdField = value; }
    }
    #endregion

    #region Fields

    private string FirmwareRevisionField;

    private string ProductIdField;

    private string VendorIdField;

    #endregion
  }
}
