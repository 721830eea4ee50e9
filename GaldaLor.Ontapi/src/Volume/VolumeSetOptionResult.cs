using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the volume-set-option response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class VolumeSetOptionResult : ApiResult {

    }
}
