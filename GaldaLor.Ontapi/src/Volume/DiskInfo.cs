using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="complexType">
    /// <para>
    /// This structure provides information about the disk.
    /// </para>
    /// </summary>
    [XmlRoot("disk-info")]
    public class DiskInfo : NaSerializable {

        #region Instance Data
        /// <summary>
        /// The only field of disk-info, and Required, so an entry without a name fails validation.
        /// </summary>
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        #endregion
    }
}
