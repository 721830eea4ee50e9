/*
 * Wraps a single Required channel name, serialized as channel-info.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Ses73
{
    [XmlRoot("channel-info")]
    public class ChannelInfo : NaSerializable
    {
        [XmlElement("channel-name")]
        [Required]
        public string ChannelName {get; set;}
    }
}
