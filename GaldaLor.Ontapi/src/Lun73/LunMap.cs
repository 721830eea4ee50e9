/*
 * Builds the lun-map request. LunId and Force are written only after they have been assigned,
 * through the XmlSerializer Specified flags.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73
{
    /// <summary>
    /// Maps a LUN to an initiator group. Without LunId the controller picks the id.
    /// </summary>
    [XmlRoot("lun-map")]
    public class LunMap : NaApi<LunMapResult>
    {
        [XmlElement("initiator-group")]
        [Required]
        public string InitiatorGroup { get; set; }

        [XmlElement("path")]
        [Required]
        public string Path { get; set; }

        /// <summary>
        /// Setting LunId, even to null, sets LunIdSpecified, which XmlSerializer checks before it
        /// emits lun-id. Set the flag back to false to drop the element again. The Range attribute
        /// carries 0 to 4095.
        /// </summary>
        private long? LunIdField;
        [XmlElement("lun-id")]
        [Range(0, 4095)]
        public long? LunId
        {
            get { return LunIdField; }
            set { LunIdField = value; LunIdSpecified = true; }
        }
        [XmlIgnore]
        public bool LunIdSpecified;

        private bool? ForceField;
        [XmlElement("force")]
        public bool? Force
        {
            get { return ForceField; }
            set { ForceField = value; ForceSpecified = true; }
        }
        [XmlIgnore]
        public bool ForceSpecified;
    }
}
