using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Snapmirror
{
    /// <summary>
    /// Why a schedule entry could not be read.
    /// </summary>
    [XmlRoot("snapmirror-error")]
    public class SnapmirrorError : NaSerializable
    {
        [XmlElement("errno")]
        public int? Errno { get; set; }

        [XmlElement("reason")]
        public string Reason { get; set; }
    }
}
