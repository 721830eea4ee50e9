using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Options {
    /// <summary type="request">
    /// <para>
    /// The options-get API returns the value of the
    /// specified option. DEPRECATED as of Data ONTAP 7.0.
    /// Use the newer set of options APIs. This call
    /// cannot get the value of options that are <i>write-only</i>
    /// or <i>undefined</i>. These types of options can be
    /// dealt with by using the <i>options-add</i> or
    /// <i>options-list-info</i> APIs.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("options-get")]
    public class OptionsGet : NaApi<OptionsGetResult> { 
        /// <param name="name">
        /// The name of the option.
        /// </param>
        ///
        [Required]
        [XmlElement("name")]
        public string Name { get; set; }



    }
}
