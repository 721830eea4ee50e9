/*
 * Maps one verify-detail-info element: a required name, a suspended flag, a percentage complete
 * and a state string, with each optional field null when its element is absent.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Volume
{
    /// <summary>
    /// Verify progress of one volume or aggregate.
    /// </summary>
    [XmlRoot("verify-detail-info")]
    public class VerifyDetailInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("is-suspended")]
        public bool? IsSuspended { get; set; }

        [XmlElement("percentage-complete")]
        public int? PercentageComplete { get; set; }

        [XmlElement("state")]
        public string State { get; set; }
    }
}
