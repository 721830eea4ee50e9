/*
 * Maps the exports-hostname-info XML element to a host entry with optional all-hosts and negate
 * flags and a name. Each flag keeps its value in a private backing field beside a public Specified
 * switch.
 */
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Nfs {
    /// <summary type="complexType">
    /// <para>
    /// Details of the host that are listed or not listed
    /// in the rules.
    /// </para>
    /// </summary>
    [XmlRoot("exports-hostname-info")]
    public class ExportsHostnameInfo : NaSerializable {

        #region Instance Data
        /// <summary>
        /// Any assignment, including null, sets AllHostsSpecified, so XmlSerializer then writes
        /// this element.
        /// </summary>
        [XmlElement("all-hosts")]
        public bool? AllHosts {
            get { return AllHostsField;}
            set { AllHostsField = value; AllHostsSpecified = true;}
        }
        private bool? AllHostsField;
        [XmlIgnore]
        public bool AllHostsSpecified;

        [XmlElement("name")]
        public string Name { get; set; }


        [XmlElement("negate")]
        public bool? Negate {
            get { return NegateField;}
            set { NegateField = value; NegateSpecified = true;}
        }
        private bool? NegateField;
        /// <summary>
        /// XmlIgnore keeps this switch itself out of the XML.
        /// </summary>
        [XmlIgnore]
        public bool NegateSpecified;

        #endregion
    }
}
