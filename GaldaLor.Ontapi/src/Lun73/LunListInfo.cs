/*
 * Builds the lun-list-info request, typed to expect a LunListInfoResult.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73
{
    [XmlRoot("lun-list-info")]
    public class LunListInfo : NaApi<LunListInfoResult>
    {
        /// <summary>
        /// A null Path is not written to the request.
        /// </summary>
        [XmlElement("path")]
        public string Path { get; set; }
    }
}
