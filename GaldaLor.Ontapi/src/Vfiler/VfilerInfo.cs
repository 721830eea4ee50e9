/*
 * Maps one vfiler-info element: a required name, an optional uuid and ipspace, and vfstore-info
 * entries for the storage paths it owns.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Vfiler
{
    /// <summary>
    /// One vfiler with the storage units it owns.
    /// </summary>
    [XmlRoot("vfiler-info")]
    public class VfilerInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("uuid")]
        public string Uuid { get; set; }

        [XmlElement("ipspace")]
        public string Ipspace { get; set; }

        /// <summary>
        /// Each item is a VfstoreInfo read from a vfstore-info child of vfstores.
        /// </summary>
        [XmlArray("vfstores")]
        [XmlArrayItem("vfstore-info")]
        public VfstoreInfo[] Vfstores { get; set; }
    }
}
