using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
    /// <summary>
    /// Network counters of what the iSCSI service sent.
    /// </summary>
    [XmlRoot("iscsi-transmitted-stats")]
    public class IscsiTransmittedStatsInfo : NaSerializable
    {
        [XmlElement("data-in")]
        public decimal? DataIn { get; set; }

        [XmlElement("r2t")]
        public decimal? R2t { get; set; }

        [XmlElement("nop")]
        public decimal? Nop { get; set; }

        [XmlElement("scsi-response")]
        public decimal? ScsiResponse { get; set; }

        [XmlElement("task-response")]
        public decimal? TaskResponse { get; set; }

        [XmlElement("total")]
        public decimal? Total { get; set; }
    }
}
