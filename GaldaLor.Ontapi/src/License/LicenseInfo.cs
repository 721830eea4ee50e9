/*
 * Holds one license-info item of the Licenses array in the license-list-info reply. Each property
 * is bound to its XML element by name.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.License
{
    /// <summary>
    /// One feature licence of the controller.
    /// </summary>
    [XmlRoot("license-info")]
    public class LicenseInfo : NaSerializable
    {
        [XmlElement("service")]
        [Required]
        public string Service { get; set; }

        [XmlElement("code")]
        public string Code { get; set; }

        /// <summary>
        /// Null when is-licensed is absent, which keeps a missing value apart from false.
        /// </summary>
        [XmlElement("is-licensed")]
        public bool? IsLicensed { get; set; }
    }
}
