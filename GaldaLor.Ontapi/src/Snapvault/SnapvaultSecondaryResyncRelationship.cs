/*
 * Sends snapvault-secondary-resync-relationship, whose single required element nests a whole
 * SnapvaultConfigurationInfo under configuration.
 */
namespace GaldaLor.Ontapi.Filer.Snapvault;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("snapvault-secondary-resync-relationship")]
public class SnapvaultSecondaryResyncRelationship : NaApi<SnapvaultSecondaryResyncRelationshipResult> {
    [XmlElement("configuration")]
    [Required]
    public SnapvaultConfigurationInfo Configuration {

        get;
        set;

    }
}
