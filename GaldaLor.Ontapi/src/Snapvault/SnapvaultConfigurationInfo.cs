/*
 * Maps one snapvault-configuration-info element: required primary and secondary paths, plus two
 * optional settings that follow the serializer's Specified pattern, so each is written only after
 * it has been set.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Snapvault
{
    /// <summary>
    /// A vault relationship: primary and secondary paths.
    /// </summary>
    [XmlRoot("snapvault-configuration-info")]
    public class SnapvaultConfigurationInfo : NaSerializable
    {
        [XmlElement("primary-path")]
        [Required]
        public string PrimaryPath { get; set; }

        [XmlElement("secondary-path")]
        [Required]
        public string SecondaryPath { get; set; }

        private int? TriesCountField;
        [XmlElement("tries-count")]
        public int? TriesCount
        {
            get { return TriesCountField; }
            // Any assignment sets the flag, null included, so the element is written; a property
            // never assigned keeps the flag false and is left out.
            set { TriesCountField = value; TriesCountSpecified = true; }
        }
        [XmlIgnore]
        public bool TriesCountSpecified;

        private int? MaxTransferRateField;
        [XmlElement("max-transfer-rate")]
        public int? MaxTransferRate
        {
            get { return MaxTransferRateField; }
            set { MaxTransferRateField = value; MaxTransferRateSpecified = true; }
        }
        [XmlIgnore]
        public bool MaxTransferRateSpecified;
    }
}
