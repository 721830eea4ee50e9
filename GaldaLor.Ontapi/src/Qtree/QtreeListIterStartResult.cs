/*
 * Reply to qtree-list-iter-start, carrying a required records count as a nullable long and a
 * required tag string.
 */
namespace GaldaLor.Ontapi.Filer.Qtree;

using System;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class QtreeListIterStartResult : ApiResult {
    [XmlElement("records")]
    [Required]
    public Nullable<long> Records {

        get;
        set;

    }

    [XmlElement("tag")]
    [Required]
    public string Tag {

        get;
        set;

    }
}
