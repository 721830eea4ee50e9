/*
 * Maps one useradmin-group-info element: a required group name, an optional comment and the names
 * of its roles.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Useradmin
{
    /// <summary>
    /// An administrative group and its roles.
    /// </summary>
    [XmlRoot("useradmin-group-info")]
    public class UseradminGroupInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("comment")]
        public string Comment { get; set; }

        /// <summary>
        /// Role names sit as useradmin-role-name children of useradmin-roles; an empty wrapper
        /// gives an empty array.
        /// </summary>
        [XmlArray("useradmin-roles")]
        [XmlArrayItem("useradmin-role-name")]
        public string[] Roles { get; set; }
    }
}
