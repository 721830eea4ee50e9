using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Volume
{
    /// <summary>
    /// Deduplication of a volume: state and space saved, with the details in sis-info.
    /// </summary>
    [XmlRoot("sis")]
    public class Sis : NaSerializable
    {
        [XmlElement("sis-info")]
        public SisInfo SisInfo { get; set; }

        [XmlElement("state")]
        public string State { get; set; }

        [XmlElement("size-saved")]
        public decimal? SizeSaved { get; set; }
    }
}
