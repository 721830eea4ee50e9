using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
    /// <summary>
    /// A node name setting that single-image mode forbids.
    /// </summary>
    [XmlRoot("invalid-nodename-settings")]
    public class InvalidNodenameSettingInfo : NaSerializable
    {
        [XmlElement("nodename")]
        public string Nodename { get; set; }

        [XmlElement("partner-nodename")]
        public string PartnerNodename { get; set; }
    }
}
