/*
 * Reply to volume-charmap-get, holding one optional string.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Volume {
    [XmlRoot("results")]    public class VolumeCharmapGetResult : ApiResult {
        private string CharmapField;
        /// <summary>
        /// Not Required, unlike most result fields; if charmap is absent from the reply, the value
        /// stays null.
        /// </summary>
        [XmlElement("charmap")]
        public string Charmap {
            get {
                return CharmapField;
            }
            set {
                CharmapField = value;
            }
        }
    }
}
