/*
 * Sends storage-shelf-get-shelf-info and picks a shelf by a required channel name and a required
 * shelf id.
 */
namespace GaldaLor.Ontapi.Filer.Ses73;

using System;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("storage-shelf-get-shelf-info")]
public class StorageShelfGetShelfInfo : NaApi<StorageShelfGetShelfInfoResult> {
    [XmlElement("channel-name")]
    [Required]
    public string ChannelName {

        get;
        set;

    }

    /// <summary>
    /// Range marks ShelfId as 0 through 16777215; the value is held in a nullable int.
    /// </summary>
    [XmlElement("shelf-id")]
    [Required]
    [Range(0, 16777215)]
    public Nullable<int> ShelfId {

        get;
        set;

    }
}
