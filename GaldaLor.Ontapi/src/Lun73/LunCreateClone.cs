/*
 * Builds the lun-create-clone request from a parent LUN path, a parent snapshot and a new path.
 * Space reservation is optional and is sent only when its flag is set. The result type carries no
 * fields.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Lun73
{
    [XmlRoot("lun-create-clone")]
    public class LunCreateClone : NaApi<LunCreateCloneResult>
    {
        [XmlElement("parent-lun-path")]
        [Required]
        public string ParentLunPath {get; set;}
        [XmlElement("parent-snap")]
        [Required]
        public string ParentSnap {get; set;}
        [XmlElement("path")]
        [Required]
        public string Path {get; set;}
        /// <summary>
        /// Any assignment sets SpaceReservationEnabledSpecified, including assigning null.
        /// </summary>
        [XmlElement("space-reservation-enabled")]
        public bool? SpaceReservationEnabled
        {
            get {return this._SpaceReservationEnabled;}
            set
            {
                this._SpaceReservationEnabled = value;
                SpaceReservationEnabledSpecified = true;
            }
        }
        private bool? _SpaceReservationEnabled;
        /// <summary>
        /// When this flag is false, XmlSerializer omits space-reservation-enabled from the request.
        /// </summary>
        [XmlIgnore]
        public bool SpaceReservationEnabledSpecified;
    }
    [XmlRoot("results")]
    public class LunCreateCloneResult : ApiResult
    {
    }
}
