/*
 * Reports progress for one clone as blocks completed out of blocks total, keyed by path. All three
 * members are Required.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Lun73
{
    [XmlRoot("clone-status-info")]
    public class CloneStatusInfo : NaSerializable
    {
        [XmlElement("blocks-completed")]
        [Required]
        public long? BlocksCompleted {get; set;}
        [XmlElement("blocks-total")]
        [Required]
        public long? BlocksTotal {get; set;}
        [XmlElement("path")]
        [Required]
        public string Path {get; set;}
    }
}
