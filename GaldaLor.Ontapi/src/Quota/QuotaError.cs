using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Quota
{
    /// <summary>
    /// An error on one line of the quotas file.
    /// </summary>
    [XmlRoot("quota-error")]
    public class QuotaError : NaSerializable
    {
        [XmlElement("errno")]
        public int? Errno { get; set; }

        [XmlElement("reason")]
        public string Reason { get; set; }
    }
}
