/*
 * Holds one record that pairs an FC adapter name with the initiators connected to it, read from
 * and written to the fcp-adapter-initiators-info element. The adapter name comes from the adapter
 * child, and each fcp-connected-initiator-info child inside fcp-connected-initiators becomes one
 * array entry.
 */
namespace GaldaLor.Ontapi.Filer.Fcp {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    
    
    /// <summary>
    ///Information on the initiators connected to the FC adapter ports.</summary>
    [System.Xml.Serialization.XmlRoot("fcp-adapter-initiators-info")]
    public class FcpAdapterInitiatorsInfo : NaSerializable {
        
        private string AdapterField;
        
        private FcpConnectedInitiatorInfo[] FcpConnectedInitiatorsField;
        
        [System.Xml.Serialization.XmlElementAttribute("adapter")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Adapter {
            get {
                return this.AdapterField;
            }
            set {
                this.AdapterField = value;
            }
        }
        
        /// <summary>
        /// The array is wrapped, so an empty fcp-connected-initiators element gives an empty array,
        /// while a missing one leaves the property null.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("fcp-connected-initiator-info")]
        [System.Xml.Serialization.XmlArrayAttribute("fcp-connected-initiators")]
        [GaldaLor.Ontapi.Validate.Required]
        public FcpConnectedInitiatorInfo[] FcpConnectedInitiators {
            get {
                return this.FcpConnectedInitiatorsField;
            }
            set {
                this.FcpConnectedInitiatorsField = value;
            }
        }
    }
}
