using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Vfiler {
    /// <summary type="complexType">
    /// <para>
    /// Information to create unique identification of vfiler.
    /// </para>
    /// </summary>
    [XmlRoot("vfiler-location")]
    public class VfilerLocation : NaSerializable {

        #region Instance Data
        /// <summary>
        /// Filer and Vfiler are both Required; together they identify one vfiler, so neither may be
        /// left null.
        /// </summary>
        [Required]
        [XmlElement("filer")]
        public string Filer { get; set; }


        [XmlElement("vfiler")]
        [Required]
        public string Vfiler { get; set; }

        #endregion
    }
}
