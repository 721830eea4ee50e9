using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="request">
    /// <para>
    /// Returns the name of the controller's root volume.
    /// </para>
    /// </summary>
    [XmlRoot("volume-get-root-name")]
    public class VolumeGetRootName : NaApi<VolumeGetRootNameResult> {

    }
}
