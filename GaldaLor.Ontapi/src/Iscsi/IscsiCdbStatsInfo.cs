using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
    /// <summary>
    /// SCSI command block counters of the iSCSI service.
    /// </summary>
    [XmlRoot("iscsi-cdb-stats")]
    public class IscsiCdbStatsInfo : NaSerializable
    {
        [XmlElement("total")]
        public decimal? Total { get; set; }

        [XmlElement("data-in")]
        public decimal? DataIn { get; set; }

        [XmlElement("data-out")]
        public decimal? DataOut { get; set; }

        [XmlElement("no-data")]
        public decimal? NoData { get; set; }
    }
}
