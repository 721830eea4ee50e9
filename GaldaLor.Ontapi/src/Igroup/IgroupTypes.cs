namespace GaldaLor.Ontapi.Filer.Igroup {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Igroup;
    using GaldaLor.Ontapi.Filer.Types;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/igroup/igroup-set-attribute"/>
	/// </summary>
	[XmlRoot("igroup-set-attribute")]
	public class IgroupSetAttribute : NaApi<IgroupSetAttributeResult> {
		
		private string AttributeField;
		
		/// <summary>
		/// The matching ForceSpecified flag tells the serializer whether to write the force
		/// element.
		/// </summary>
		private bool? ForceField;
		
        /// <summary>
        /// Used for setting the Force property as needed.
        /// </summary>
		[XmlIgnore]
		public bool ForceSpecified;
		
		/// <summary>
		/// Initiator group name and value are both Required together with the attribute name.
		/// </summary>
		private string InitiatorGroupNameField;
		
		private string ValueField;

        /// <summary>
        /// Required: Specifies the attribute to be set - either os_type or vsa.
        /// </summary>
		[XmlElement("attribute")]
        [Required]
		public string Attribute {
			get {
				return this.AttributeField;
			}
			set {
				this.AttributeField = value;
			}
		}

        /// <summary>
        /// Optional: Forcibly sets the os_type for initiator group being brought online. Applicable only when software_scsi_disabled set to an appropriate value - true or 0 and attribute = os_type.
        /// </summary>
		[XmlElement("force")]
		public bool? Force {
			get {
				return this.ForceField;
			}
			set {
				this.ForceField = value;
				// Setting Force, even to null, marks it as specified, so the element is written
				// from then on; to leave it out, never assign it.
				this.ForceSpecified = true;
			}
		}

        /// <summary>
        /// Required: Name of the initiator group the attribute has to be set for.
        /// </summary>
		[XmlElement("initiator-group-name")]
        [Required]
		public string InitiatorGroupName {
			get {
				return this.InitiatorGroupNameField;
			}
			set {
				this.InitiatorGroupNameField = value;
			}
		}

        /// <summary>
        /// Required: Value to be set for the attribute.
        /// </summary>
		[XmlElement("value")]
        [Required]
		public string Value {
			get {
				return this.ValueField;
			}
			set {
				this.ValueField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/igroup/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class IgroupSetAttributeResult : ApiResult {
	}
}
