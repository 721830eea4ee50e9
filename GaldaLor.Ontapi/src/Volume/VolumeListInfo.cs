using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="request">
    /// <para>
    /// Lists the volumes; Volume narrows the list to one.
    /// </para>
    /// </summary>
    [XmlRoot("volume-list-info")]
    public class VolumeListInfo : NaApi<VolumeListInfoResult> {
        [XmlElement("volume")]
        public string Volume { get; set; }

        [XmlElement("verbose")]
        public bool? Verbose { get; set; }
    }
}
