/*
 * Maps one disk's ownership details, serialized as disk-sanown-detail-info. Home id, owner id and
 * pool each pair a nullable value with a public Specified flag that XmlSerializer checks before
 * writing the element. The remaining members are plain auto-properties, so they have no such flag.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Disk
{
    [XmlRoot("disk-sanown-detail-info")]
    public class DiskSanownDetailInfo : NaSerializable
    {
        [XmlElement("checksum")]
        public string Checksum {get; set;}
        [XmlElement("home")]
        public string Home {get; set;}
        /// <summary>
        /// Any assignment to HomeId sets HomeIdSpecified to true, even assigning null. To leave the
        /// element out, reset the flag afterwards.
        /// </summary>
        [XmlElement("home-id")]
        [Range(0, 4294967295)]
        public long? HomeId
        {
            get {return this._HomeId;}
            set
            {
                this._HomeId = value;
                HomeIdSpecified = true;
            }
        }
        private long? _HomeId;
        /// <summary>
        /// XmlSerializer finds this flag by its name, HomeIdSpecified. When it is false, the
        /// home-id element is omitted.
        /// </summary>
        [XmlIgnore]
        public bool HomeIdSpecified;
        [XmlElement("is-failed")]
        [Required]
        public bool? IsFailed {get; set;}
        [XmlElement("name")]
        [Required]
        public string Name {get; set;}
        [XmlElement("owner")]
        public string Owner {get; set;}
        [XmlElement("owner-id")]
        [Range(0, 4294967295)]
        public long? OwnerId
        {
            get {return this._OwnerId;}
            set
            {
                this._OwnerId = value;
                OwnerIdSpecified = true;
            }
        }
        private long? _OwnerId;
        [XmlIgnore]
        public bool OwnerIdSpecified;
        /// <summary>
        /// Pool uses the same flag pattern as the id properties but has no Range attribute.
        /// </summary>
        [XmlElement("pool")]
        public long? Pool
        {
            get {return this._Pool;}
            set
            {
                this._Pool = value;
                PoolSpecified = true;
            }
        }
        private long? _Pool;
        [XmlIgnore]
        public bool PoolSpecified;
        /// <summary>
        /// ReservedBy is nullable but has no Specified flag, unlike HomeId and OwnerId.
        /// </summary>
        [XmlElement("reserved-by")]
        [Range(0, 4294967295)]
        [Required]
        public long? ReservedBy {get; set;}
        [XmlElement("serial-no")]
        [Required]
        public string SerialNo {get; set;}
    }
}
