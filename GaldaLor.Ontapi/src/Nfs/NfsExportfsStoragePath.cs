/*
 * Sends nfs-exportfs-storage-path with one required pathname; the reply arrives as
 * NfsExportfsStoragePathResult.
 */
namespace GaldaLor.Ontapi.Filer.Nfs;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("nfs-exportfs-storage-path")]
public class NfsExportfsStoragePath : NaApi<NfsExportfsStoragePathResult> {
    [XmlElement("pathname")]
    [Required]
    public string Pathname {

        get;
        set;

    }
}
