/*
 * Results element for igroup-lookup-lun; XmlSerializer binds its required path element to Path.
 */
namespace GaldaLor.Ontapi.Filer.Igroup;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class IgroupLookupLunResult : ApiResult {
    [XmlElement("path")]
    [Required]
    public string Path {

        get;
        set;

    }
}
