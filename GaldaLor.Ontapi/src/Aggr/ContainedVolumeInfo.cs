using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Aggr {
    /// <summary type="complexType">
    /// <para>
    /// Information about a contained volume.
    /// </para>
    /// </summary>
    [XmlRoot("contained-volume-info")]
    public class ContainedVolumeInfo : NaSerializable {

        #region Instance Data
        /// <summary>
        /// Required, so validation rejects a contained volume entry that has no name.
        /// </summary>
        [Required]
        [XmlElement("name")]
        public string Name { get; set; }

        #endregion
    }
}
