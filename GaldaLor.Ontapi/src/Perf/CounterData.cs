/*
 * Nested counter-data item pairing a required name with a required value. The value stays a
 * string, so nothing here parses it as a number.
 */
namespace GaldaLor.Ontapi.Filer.Perf;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("counter-data")]
public class CounterData : NaSerializable {
    [XmlElement("name")]
    [Required]
    public string Name {

        get;
        set;

    }

    [XmlElement("value")]
    [Required]
    public string Value {

        get;
        set;

    }
}
