using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Vfiler {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the vfiler-dr-get-status
    /// response structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class VfilerDrGetStatusResult : ApiResult {
        /// <param name="dr_status">
        /// dr status.
        /// </param>
        ///
        [XmlArray("dr-status")]
        [XmlArrayItem("storage-dr-status")]
        [Required]
        public StorageDrStatus[] DrStatus { get; set; }



    }
}
