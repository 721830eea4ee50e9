/*
 * Wraps a single useradmin-group-info element inside a useradmin-group element for XmlSerializer.
 */
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Useradmin {
    /// <summary type="complexType">
    /// <para>
    /// Structure to handle a group.
    /// </para>
    /// </summary>
    [XmlRoot("useradmin-group")]
    public class UseradminGroup : NaSerializable {

        #region Instance Data
        /// <summary>
        /// Serialized as a direct child element, not a list; marked Required.
        /// </summary>
        [XmlElement("useradmin-group-info")]
        [Required]
        public UseradminGroupInfo UseradminGroupInfo { get; set; }

        #endregion
    }
}
