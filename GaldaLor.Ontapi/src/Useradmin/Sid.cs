using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Useradmin {
    /// <summary type="complexType">
    /// <para>
    /// Sid.
    /// </para>
    /// </summary>
    [XmlRoot("sid")]
    public class Sid : NaSerializable {
    }
}
