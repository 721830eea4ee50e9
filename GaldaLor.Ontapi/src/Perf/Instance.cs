using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Perf {
    /// <summary type="complexType">
    /// <para>
    /// Contains the statistics of the object instance.
    /// </para>
    /// </summary>
    [XmlRoot("instance")]
    public class Instance : NaSerializable {
    }
}
