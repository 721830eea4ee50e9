/*
 * Sends one initiator name and gets back whether it is logged in.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Lun73
{
    [XmlRoot("lun-initiator-logged-in")]
    public class LunInitiatorLoggedIn : NaApi<LunInitiatorLoggedInResult>
    {
        [XmlElement("initiator")]
        [Required]
        public string Initiator {get; set;}
    }
    [XmlRoot("results")]
    public class LunInitiatorLoggedInResult : ApiResult
    {
        /// <summary>
        /// This is nullable, so a missing is-logged-in element leaves it null rather than false.
        /// </summary>
        [XmlElement("is-logged-in")]
        [Required]
        public bool? IsLoggedIn {get; set;}
    }
}
