/*
 * Request for vfiler-stop, naming the vfiler to stop; it is paired with an empty result.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Vfiler {
    [XmlRoot("vfiler-stop")]
    public class VfilerStop : NaApi<VfilerStopResult> {
        private string VfilerField;
        /// <summary>
        /// Required; it is the only parameter of the call.
        /// </summary>
        [XmlElement("vfiler")]
        [Required]
        public string Vfiler {
            get {
                return VfilerField;
            }
            set {
                VfilerField = value;
            }
        }
    }
}
