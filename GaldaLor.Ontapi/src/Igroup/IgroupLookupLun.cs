/*
 * Sends igroup-lookup-lun with a group name and a LUN id; the reply maps to IgroupLookupLunResult.
 */
namespace GaldaLor.Ontapi.Filer.Igroup;

using System;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("igroup-lookup-lun")]
public class IgroupLookupLun : NaApi<IgroupLookupLunResult> {
    [XmlElement("initiator-group-name")]
    [Required]
    public string InitiatorGroupName {

        get;
        set;

    }

    /// <summary>
    /// LunId has no Specified companion, unlike Force in IgroupAdd.
    /// </summary>
    [XmlElement("lun-id")]
    [Required]
    public Nullable<long> LunId {

        get;
        set;

    }
}
