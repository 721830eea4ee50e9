using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Useradmin {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the
    /// useradmin-user-modify-password response structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class UseradminUserModifyPasswordResult : ApiResult {

    }
}
