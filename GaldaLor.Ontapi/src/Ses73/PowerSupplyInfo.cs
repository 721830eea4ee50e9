/*
 * Binds one power-supply-info item of a shelf's PowerSupplyList. The number and the flags are
 * nullable, so missing elements read as null.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ses73
{
    /// <summary>
    /// One power supply of a shelf.
    /// </summary>
    [XmlRoot("power-supply-info")]
    public class PowerSupplyInfo : NaSerializable
    {
        [XmlElement("power-supply-element-number")]
        public long? PowerSupplyElementNumber { get; set; }

        [XmlElement("power-supply-serial-no")]
        public string PowerSupplySerialNo { get; set; }

        [XmlElement("power-supply-type")]
        public string PowerSupplyType { get; set; }

        /// <summary>
        /// Each flag is parsed separately from xs:boolean text. One flag may be null while the
        /// other has a value.
        /// </summary>
        [XmlElement("power-supply-is-error")]
        public bool? PowerSupplyIsError { get; set; }

        [XmlElement("power-supply-is-not-installed")]
        public bool? PowerSupplyIsNotInstalled { get; set; }
    }
}
