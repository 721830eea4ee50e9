/*
 * Sends quota-modify-entry. Qtree, quota-target, quota-type and volume are marked Required, while
 * the disk, file and soft limits and the threshold are optional strings.
 */
namespace GaldaLor.Ontapi.Filer.Quota;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("quota-modify-entry")]
public class QuotaModifyEntry : NaApi<QuotaModifyEntryResult> {
    /// <summary>
    /// The limit and threshold fields are strings, not numbers, so this class passes any unit or
    /// format on as given. XmlSerializer leaves out any of them that is null.
    /// </summary>
    [XmlElement("disk-limit")]
    public string DiskLimit {

        get;
        set;

    }

    [XmlElement("file-limit")]
    public string FileLimit {

        get;
        set;

    }

    [XmlElement("qtree")]
    [Required]
    public string Qtree {

        get;
        set;

    }

    [XmlElement("quota-target")]
    [Required]
    public string QuotaTarget {

        get;
        set;

    }

    [XmlElement("quota-type")]
    [Required]
    public string QuotaType {

        get;
        set;

    }

    [XmlElement("soft-disk-limit")]
    public string SoftDiskLimit {

        get;
        set;

    }

    [XmlElement("soft-file-limit")]
    public string SoftFileLimit {

        get;
        set;

    }

    [XmlElement("threshold")]
    public string Threshold {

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
