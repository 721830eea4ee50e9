using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Vfiler {
    /// <summary type="request">
    /// <para>
    /// Lists the vfilers; Vfiler narrows the list to one.
    /// </para>
    /// </summary>
    [XmlRoot("vfiler-list-info")]
    public class VfilerListInfo : NaApi<VfilerListInfoResult> {
        [XmlElement("vfiler")]
        public string Vfiler { get; set; }
    }
}
