/*
 * Nested initiator-info item holding one required name; it derives from NaSerializable, so it has
 * no reply type.
 */
namespace GaldaLor.Ontapi.Filer.Lun;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("initiator-info")]
public class InitiatorInfo : NaSerializable {
    [XmlElement("initiator-name")]
    [Required]
    public string InitiatorName {

        get;
        set;

    }
}
