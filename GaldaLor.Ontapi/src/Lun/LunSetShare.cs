/*
 * Sends lun-set-share with two required strings, path and share-type; this class does not check
 * which share-type values are allowed.
 */
namespace GaldaLor.Ontapi.Filer.Lun;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("lun-set-share")]
public class LunSetShare : NaApi<LunSetShareResult> {
    [XmlElement("path")]
    [Required]
    public string Path {

        get;
        set;

    }

    [XmlElement("share-type")]
    [Required]
    public string ShareType {

        get;
        set;

    }
}
