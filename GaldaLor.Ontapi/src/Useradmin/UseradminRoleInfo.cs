/*
 * Maps one useradmin-role-info element: a required role name, an optional comment and its
 * capability names.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Useradmin
{
    /// <summary>
    /// An administrative role and its capabilities.
    /// </summary>
    [XmlRoot("useradmin-role-info")]
    public class UseradminRoleInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("comment")]
        public string Comment { get; set; }

        /// <summary>
        /// Each capability is a useradmin-capability-name child inside useradmin-capabilities.
        /// </summary>
        [XmlArray("useradmin-capabilities")]
        [XmlArrayItem("useradmin-capability-name")]
        public string[] Capabilities { get; set; }
    }
}
