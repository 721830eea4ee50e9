/*
 * Maps one mediascrub-detail-info element: the aggregate's required name, whether the scrub is
 * suspended, and its percentage complete, with each optional value null when absent.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Volume
{
    /// <summary>
    /// Media scrub progress of one aggregate.
    /// </summary>
    [XmlRoot("mediascrub-detail-info")]
    public class MediascrubDetailInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("is-suspended")]
        public bool? IsSuspended { get; set; }

        [XmlElement("percentage-complete")]
        public int? PercentageComplete { get; set; }
    }
}
