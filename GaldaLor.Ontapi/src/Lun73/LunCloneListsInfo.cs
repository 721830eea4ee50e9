/*
 * Wraps a single Required path, serialized as lun-clone-lists-info.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Lun73
{
    [XmlRoot("lun-clone-lists-info")]
    public class LunCloneListsInfo : NaSerializable
    {
        [XmlElement("path")]
        [Required]
        public string Path {get; set;}
    }
}
