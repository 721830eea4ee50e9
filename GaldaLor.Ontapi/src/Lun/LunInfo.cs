/*
 * Binds one lun-info element to properties named after its child elements, for XmlSerializer to
 * read and write. Counts use long? and flags use bool?, so each stays null when the controller
 * leaves its element out, instead of falling back to 0 or false.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
    /// <summary>
    /// One LUN as lun-list-info reports it.
    /// </summary>
    [XmlRoot("lun-info")]
    public class LunInfo : NaSerializable
    {
        [XmlElement("path")]
        [Required]
        public string Path { get; set; }

        [XmlElement("uuid")]
        public string Uuid { get; set; }

        [XmlElement("serial-number")]
        public string SerialNumber { get; set; }

        [XmlElement("multiprotocol-type")]
        public string MultiprotocolType { get; set; }

        [XmlElement("share-state")]
        public string ShareState { get; set; }

        /// <summary>
        /// Size and SizeUsed parse as 64-bit integers. A value that is non-numeric or too large for
        /// long makes deserialization fail.
        /// </summary>
        [XmlElement("size")]
        public long? Size { get; set; }

        [XmlElement("size-used")]
        public long? SizeUsed { get; set; }

        [XmlElement("device-id")]
        public long? DeviceId { get; set; }

        [XmlElement("read-only")]
        public bool? ReadOnly { get; set; }

        [XmlElement("online")]
        public bool? Online { get; set; }

        [XmlElement("mapped")]
        public bool? Mapped { get; set; }

        [XmlElement("is-space-reservation-enabled")]
        public bool? IsSpaceReservationEnabled { get; set; }
    }
}
