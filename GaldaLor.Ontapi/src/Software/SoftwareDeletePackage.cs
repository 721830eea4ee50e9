using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Software {
    /// <summary type="request">
    /// <para>
    /// The software-delete-package API is used to delete an
    /// existing
    /// software package from the system.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("software-delete-package")]
    public class SoftwareDeletePackage : NaApi<SoftwareDeletePackageResult> { 
        /// <param name="package_name">
        /// Specifies the name of the package to delete.
        /// </param>
        ///
        [Required]
        [XmlElement("package-name")]
        public string PackageName { get; set; }



    }
}
