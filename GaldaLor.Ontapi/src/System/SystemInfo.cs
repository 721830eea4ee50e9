/*
 * Maps one system-info element that describes a controller; only SystemName is marked required,
 * and every other field stays null when the reply omits its element, so check each one before use.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.SystemApi
{
    /// <summary>
    /// Identity of the controller.
    /// </summary>
    [XmlRoot("system-info")]
    public class SystemInfo : NaSerializable
    {
        [XmlElement("system-name")]
        [Required]
        public string SystemName { get; set; }

        [XmlElement("system-id")]
        public string SystemId { get; set; }

        [XmlElement("system-model")]
        public string SystemModel { get; set; }

        [XmlElement("system-machine-type")]
        public string SystemMachineType { get; set; }

        [XmlElement("system-revision")]
        public string SystemRevision { get; set; }

        [XmlElement("system-serial-number")]
        public string SystemSerialNumber { get; set; }

        [XmlElement("vendor-id")]
        public string VendorId { get; set; }

        [XmlElement("partner-system-name")]
        public string PartnerSystemName { get; set; }

        [XmlElement("partner-system-id")]
        public string PartnerSystemId { get; set; }

        [XmlElement("cpu-processor-type")]
        public string CpuProcessorType { get; set; }

        /// <summary>
        /// The numeric fields are nullable, so an absent count can be told apart from a reported
        /// zero.
        /// </summary>
        [XmlElement("number-of-processors")]
        public int? NumberOfProcessors { get; set; }

        /// <summary>
        /// Held as long, so sizes above the int range still fit.
        /// </summary>
        [XmlElement("memory-size")]
        public long? MemorySize { get; set; }
    }
}
