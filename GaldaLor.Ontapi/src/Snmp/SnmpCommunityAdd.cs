/*
 * Sends snmp-community-add, pairing a required community string with a required access-control
 * string; this class checks neither value.
 */
namespace GaldaLor.Ontapi.Filer.Snmp;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("snmp-community-add")]
public class SnmpCommunityAdd : NaApi<SnmpCommunityAddResult> {
    [XmlElement("access-control")]
    [Required]
    public string AccessControl {

        get;
        set;

    }

    [XmlElement("community")]
    [Required]
    public string Community {

        get;
        set;

    }
}
