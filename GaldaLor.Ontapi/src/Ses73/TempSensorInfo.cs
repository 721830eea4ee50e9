/*
 * Binds one temp-sensor-info item of a shelf's TempSensorList. Its nullable members read as null
 * when their element is missing.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ses73
{
    /// <summary>
    /// One temperature sensor of a shelf.
    /// </summary>
    [XmlRoot("temp-sensor-info")]
    public class TempSensorInfo : NaSerializable
    {
        [XmlElement("temp-sensor-element-no")]
        public long? TempSensorElementNo { get; set; }

        /// <summary>
        /// Takes whole numbers only. A fractional reading makes deserialization into long? fail.
        /// </summary>
        [XmlElement("temp-sensor-current-temperature")]
        public long? TempSensorCurrentTemperature { get; set; }

        [XmlElement("temp-sensor-current-condition")]
        public string TempSensorCurrentCondition { get; set; }

        [XmlElement("temp-sensor-is-error")]
        public bool? TempSensorIsError { get; set; }
    }
}
