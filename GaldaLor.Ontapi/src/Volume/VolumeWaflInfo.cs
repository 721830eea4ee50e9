using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="request">
    /// <para>
    /// The volume-wafl-info API displays the WAFL information
    /// related to the volume specified.
    /// DEPRECATED: in Data ONTAP 9.0 and later versions. Use
    /// system-node-run instead.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("volume-wafl-info")]
    public class VolumeWaflInfo : NaApi<VolumeWaflInfoResult> { 

    }
}
