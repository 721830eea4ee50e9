/*
 * Wraps a luns element whose path children become the Paths array.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73
{
    /// <summary>
    /// LUNs whose ALUA settings conflict.
    /// </summary>
    [XmlRoot("conflicting-luns-list")]
    public class ConflictingLunsList : NaSerializable
    {
        /// <summary>
        /// Null when luns is absent. The array keeps the element order of the XML.
        /// </summary>
        [XmlArray("luns")]
        [XmlArrayItem("path")]
        public string[] Paths { get; set; }
    }
}
