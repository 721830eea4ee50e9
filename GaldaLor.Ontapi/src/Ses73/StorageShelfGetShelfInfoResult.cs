/*
 * Reply to storage-shelf-get-shelf-info. It carries a bay count, the bay-info entries from the
 * bay-list wrapper, firmware revision strings and an optional shelf type.
 */
namespace GaldaLor.Ontapi.Filer.Ses73;

using System;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Filer.Ses;

[XmlRoot("results")]
public class StorageShelfGetShelfInfoResult : ApiResult {
    /// <summary>
    /// BayCount is marked Range 0 to 255, and this class does not tie it to the length of BayList.
    /// </summary>
    [XmlElement("bay-count")]
    [Range(0, 255)]
    [Required]
    public Nullable<int> BayCount {

        get;
        set;

    }

    [XmlArray("bay-list")]
    [XmlArrayItem("bay-info")]
    [Required]
    public BayInfo[] BayList {

        get;
        set;

    }

    /// <summary>
    /// FirmwareRevA and FirmwareRevB are optional, unlike FirmwareRevision; an absent element
    /// leaves the property null.
    /// </summary>
    [XmlElement("firmware-rev-A")]
    public string FirmwareRevA {

        get;
        set;

    }

    [XmlElement("firmware-rev-B")]
    public string FirmwareRevB {

        get;
        set;

    }

    [XmlElement("firmware-revision")]
    [Required]
    public string FirmwareRevision {

        get;
        set;

    }

    [XmlElement("shelf-type")]
    public string ShelfType {

        get;
        set;

    }
}
