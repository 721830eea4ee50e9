using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Ses73 {
    /// <summary type="request">
    /// <para>
    /// Lists the disk shelves.
    /// </para>
    /// </summary>
    [XmlRoot("storage-shelf-list-info")]
    public class StorageShelfListInfo : NaApi<StorageShelfListInfoResult> {

    }
}
