/*
 * Carries the name of one monitored operation as a serializable value, read from and written to
 * the required operation child of a monitored-operation-info element.
 */
namespace GaldaLor.Ontapi.Filer.Fpolicy {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    
    
    /// <summary>
    ///Information about a monitored operation.</summary>
    [System.Xml.Serialization.XmlRoot("monitored-operation-info")]
    public class MonitoredOperationInfo : NaSerializable {
        
        /// <summary>
        /// Backing store for Operation, and no check happens on assignment.
        /// </summary>
        private string OperationField;
        
        /// <summary>
        ///The name of the operation.</summary>
        [GaldaLor.Ontapi.Validate.Required]
        [System.Xml.Serialization.XmlElementAttribute("operation")]
        public string Operation {
            get {
                return this.OperationField;
            }
            set {
                this.OperationField = value;
            }
        }
    }
}
