/*
 * Nested channel-info item holding one required channel name, written as the channel-name element.
 */
namespace GaldaLor.Ontapi.Filer.Ses;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("channel-info")]
public class ChannelInfo : NaSerializable {
    [XmlElement("channel-name")]
    [Required]
    public string ChannelName {

        get;
        set;

    }
}
