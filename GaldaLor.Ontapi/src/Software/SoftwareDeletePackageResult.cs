using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Software {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the software-delete-package
    /// response structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class SoftwareDeletePackageResult : ApiResult {

    }
}
