using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Vfiler {
    /// <summary type="request">
    /// <para>
    /// The vfiler-dr-get-status API returns detailed volume
    /// status associated with specified remote vfiler dr
    /// instance. This call provides status details for the
    /// the following operations, Sync-clone, Snapmirror,
    /// Snapvault and DataFabric Manager protection. In
    /// addition to the status, API provides remote vfiler
    /// details, details of monitoring entity - storage
    /// administrator or data protection service DFM
    /// server and vfiler dr state.
    /// This is supported for current flavor.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("vfiler-dr-get-status")]
    public class VfilerDrGetStatus : NaApi<VfilerDrGetStatusResult> { 
        /// <param name="remote_vfiler_location">
        /// Remote location of vfiler.
        /// </param>
        ///
        [Required]
        [XmlElement("remote-vfiler-location")]
        public VfilerLocation RemoteVfilerLocation { get; set; }



    }
}
