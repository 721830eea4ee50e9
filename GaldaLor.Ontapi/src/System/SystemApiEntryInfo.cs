/*
 * Maps a system-api-entry-info XML element to an API's name plus its element list, both marked
 * Required.
 */
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.SystemApi {
    /// <summary type="complexType">
    /// <para>
    /// Information about an API.
    /// </para>
    /// </summary>
    [XmlRoot("system-api-entry-info")]
    public class SystemApiEntryInfo : NaSerializable {

        #region Instance Data
        /// <summary>
        /// XmlArray with XmlArrayItem reads an api-elements wrapper whose children are each
        /// system-api-element-info.
        /// </summary>
        [XmlArray("api-elements")]
        [XmlArrayItem("system-api-element-info")]
        [Required]
        public SystemApiElementInfo[] ApiElements { get; set; }


        [Required]
        [XmlElement("name")]
        public string Name { get; set; }

        #endregion
    }
}
