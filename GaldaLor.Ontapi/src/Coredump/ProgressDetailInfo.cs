/*
 * Holds the progress of saving a core dump, as byte counts and a percentage.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Coredump
{
    /// <summary>
    /// Progress of a core dump being saved.
    /// </summary>
    [XmlRoot("progress-details")]
    public class ProgressDetailInfo : NaSerializable
    {
        [XmlElement("bytes-done")]
        public decimal? BytesDone { get; set; }

        [XmlElement("bytes-total")]
        public decimal? BytesTotal { get; set; }

        /// <summary>
        /// Declared range 0–100; the value is taken from the reply, not derived from BytesDone and
        /// BytesTotal.
        /// </summary>
        [XmlElement("percent-done")]
        [Range(0, 100)]
        public int? PercentDone { get; set; }
    }
}
