/*
 * Sends a path and a type with lun-get-maxsize. The result returns three maximum sizes: with the
 * complete snapshot reserve, with the snapshot reserve, and without the snapshot reserve.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Lun73
{
    [XmlRoot("lun-get-maxsize")]
    public class LunGetMaxsize : NaApi<LunGetMaxsizeResult>
    {
        [XmlElement("path")]
        [Required]
        public string Path {get; set;}
        [XmlElement("type")]
        [Required]
        public string Type {get; set;}
    }
    [XmlRoot("results")]
    public class LunGetMaxsizeResult : ApiResult
    {
        /// <summary>
        /// All three sizes are nullable decimals marked Required, with a Range running from zero to
        /// the largest long value.
        /// </summary>
        [XmlElement("with-complete-snapshot-reserve")]
        [Required]
        [Range(0d, 9223372036854775807d)]
        public decimal? WithCompleteSnapshotReserve {get; set;}
        [XmlElement("with-snapshot-reserve")]
        [Range(0d, 9223372036854775807d)]
        [Required]
        public decimal? WithSnapshotReserve {get; set;}
        [XmlElement("without-snapshot-reserve")]
        [Range(0d, 9223372036854775807d)]
        [Required]
        public decimal? WithoutSnapshotReserve {get; set;}
    }
}
