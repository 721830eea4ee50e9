/*
 * Results element for nfs-exportfs-storage-path; the returned actual-pathname element is bound to
 * ActualPathname.
 */
namespace GaldaLor.Ontapi.Filer.Nfs;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class NfsExportfsStoragePathResult : ApiResult {
    [XmlElement("actual-pathname")]
    [Required]
    public string ActualPathname {

        get;
        set;

    }
}
