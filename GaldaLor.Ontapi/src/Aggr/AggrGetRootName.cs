using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Aggr {
    /// <summary type="request">
    /// <para>
    /// The aggr-get-root-name API returns the name of the
    /// aggregate that hosts the root volume.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("aggr-get-root-name")]
    public class AggrGetRootName : NaApi<AggrGetRootNameResult> { 

    }
}
