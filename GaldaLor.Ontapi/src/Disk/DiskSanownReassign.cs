/*
 * Builds the disk-sanown-reassign request: an optional force flag, the owner names as strings and
 * owner ids bounded by Range attributes to 0 through 4294967295. Assigning Force or an id also
 * sets its Specified field, so only assigned values are serialized, while the names are written
 * only when they are not null.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Disk
{
	/// <remarks/>
	[XmlRoot("disk-sanown-reassign")]
	public class DiskSanownReassign : NaApi<DiskSanownReassignResult>
	{
		private bool? _force;
		private long? _newOwnerId;
		private long? _oldOwnerId;

		///<remarks/>
		[XmlElement("force")]
		public bool? Force
		{
			get { return _force; }
			set
			{
				_force = value;
				ForceSpecified = true;
			}
		}
		///<remarks/>
		[XmlIgnore]
		public bool ForceSpecified;

		///<remarks/>
		[XmlElement("new-owner")]
		public string NewOwner { get; set; }

		///<remarks/>
		[XmlElement("new-owner-id"), Range(0, 4294967295)]
		public long? NewOwnerId
		{
			get { return _newOwnerId; }
			set
			{
				_newOwnerId = value;
				// The setter stores any value, even one outside the Range bounds, and flags it;
				// the range is enforced only where the Range attribute is read.
				NewOwnerIdSpecified = true;
			}
		}
		///<remarks/>
		[XmlIgnore]
		public bool NewOwnerIdSpecified;

		///<remarks/>
		[XmlElement("old-owner")]
		public string OldOwner { get; set; }

		///<remarks/>
		[XmlElement("old-owner-id"), Range(0, 4294967295)]
		public long? OldOwnerId
		{
			get { return _oldOwnerId; }
			set
			{
				_oldOwnerId = value;
				OldOwnerIdSpecified = true;
			}
		}
		///<remarks/>
		[XmlIgnore]
		public bool OldOwnerIdSpecified;
	}
}
