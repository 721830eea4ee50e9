/*
 * Reads the results of a lun-list-info reply.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73
{
    [XmlRoot("results")]
    public class LunListInfoResult : ApiResult
    {
        /// <summary>
        /// One LunInfo for each lun-info child of luns.
        /// </summary>
        [XmlArray("luns")]
        [XmlArrayItem("lun-info")]
        [Required]
        public LunInfo[] Luns { get; set; }
    }
}
