/*
 * Binds one shelf-environ-shelf-info item inside a channel's ShelfEnvironShelfList. Its three
 * Required arrays each read a wrapper element of item children. Callers reach the readings through
 * StorageShelfEnvironmentListInfoResult, then the channel, then the shelf, then each sensor,
 * supply or cooling element.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ses73
{
    /// <summary>
    /// Environment readings of one shelf: temperature sensors, power supplies and fans.
    /// </summary>
    [XmlRoot("shelf-environ-shelf-info")]
    public class ShelfEnvironShelfInfo : NaSerializable
    {
        /// <summary>
        /// Null when shelf-id is absent.
        /// </summary>
        [XmlElement("shelf-id")]
        public long? ShelfId { get; set; }

        [XmlElement("shelf-status")]
        public string ShelfStatus { get; set; }

        [XmlArray("temp-sensor-list")]
        [XmlArrayItem("temp-sensor-info")]
        [Required]
        public TempSensorInfo[] TempSensorList { get; set; }

        [XmlArray("power-supply-list")]
        [XmlArrayItem("power-supply-info")]
        [Required]
        public PowerSupplyInfo[] PowerSupplyList { get; set; }

        [XmlArray("cooling-element-list")]
        [XmlArrayItem("cooling-element-info")]
        [Required]
        public CoolingElementInfo[] CoolingElementList { get; set; }
    }
}
