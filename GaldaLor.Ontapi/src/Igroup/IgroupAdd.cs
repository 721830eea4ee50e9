/*
 * Builds the igroup-add request that XmlSerializer writes out, with IgroupAddResult as its reply
 * type through the NaApi generic argument.
 */
namespace GaldaLor.Ontapi.Filer.Igroup;

using System;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("igroup-add")]
public class IgroupAdd : NaApi<IgroupAddResult> {
    [XmlElement("force")]
    public Nullable<bool> Force {

        get;
        // Any assignment, even null, sets ForceSpecified to true, and nothing here clears it
        // again. XmlSerializer reads the flag and leaves out the force element while it is false.
        set {
            this.ForceSpecified = true;
            field = value;
        }

    }

    // Flag to indicate whether Force was set
    [XmlIgnore]
    public bool ForceSpecified;

    [XmlElement("initiator")]
    [Required]
    public string Initiator {

        get;
        set;

    }

    [XmlElement("initiator-group-name")]
    [Required]
    public string InitiatorGroupName {

        get;
        set;

    }
}
