/*
 * Holds one clone operation identifier, serialized as clone-id-info: a volume UUID string plus a
 * numeric operation id, both marked Required.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Clone
{
    [XmlRoot("clone-id-info")]
    public class CloneIdInfo : NaSerializable
    {
        [XmlElement("volume-uuid")]
        [Required]
        public string VolumeUuid {get; set;}
        [XmlElement("clone-op-id")]
        [Range(1, 18446744073709551615)]
        [Required]
        public long CloneOpId {get; set;}
    }
}
