/*
 * Sends qtree-create, naming a required qtree and a required volume, with an optional mode.
 */
namespace GaldaLor.Ontapi.Filer.Qtree;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("qtree-create")]
public class QtreeCreate : NaApi<QtreeCreateResult> {
    /// <summary>
    /// Mode has no Required mark. While it is null, XmlSerializer writes no mode element.
    /// </summary>
    [XmlElement("mode")]
    public string Mode {

        get;
        set;

    }

    [XmlElement("qtree")]
    [Required]
    public string Qtree {

        get;
        set;

    }

    [XmlElement("volume")]
    [Required]
    public string Volume {

        get;
        set;

    }
}
