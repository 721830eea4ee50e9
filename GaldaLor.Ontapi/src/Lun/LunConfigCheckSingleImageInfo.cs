using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
	/// <summary>
	/// Performs configuration checking on a single filer.
	/// </summary>
	[XmlRoot("lun-config-check-single-image-info")]
	public class LunConfigCheckSingleImageInfo : NaApi<LunConfigCheckSingleImageInfoResult>
	{
	}


	/// <summary>
	/// Results for lun-config-check-single-image-info.
	/// </summary>
	[XmlRoot("results")]
	public class LunConfigCheckSingleImageInfoResult : ApiResult
	{
		/// <summary>
		/// Information about initiators that are not unique across initiator groups 
		/// of clustered filers
		/// </summary>
		[XmlArray("conflicting-initiators"),
			XmlArrayItem("conflicting-initiator-info")]
		public ConflictingInitiatorInfo[] ConflictingInitiators { get; set; }

		/// <summary>
		/// Information about LUNs that are mapped with same LUN-Id (as another LUN) 
		/// in initiator groups across clustered filers
		/// </summary>
		[XmlArray("conflicting-maps"),
			XmlArrayItem("conflicting-map-info")]
		public ConflictingMapInfo[] ConflictingMaps { get; set; }

		/// <summary>
		/// Information about the node name setting of the filer that are invalid.
		/// 
		///   Node Names must be unique among the initiators of an 
		///   igroup across clustered filers
		///   
		///   Initiator name must be same as the node-name for VSA enabled 
		///   iSCSI igroups in a clustered filer
		///   
		///   Initiator name must be different from the node name for VSA 
		///   disabled iSCSI igroups in a clustered filer
		///   
		///   Same node names must be configured in the discovery mode filers.
		///   
		///   Node names must be unique in a discovery mode filer.
		///   
		///   On a discovery mode filer, static sessions must have 
		///   the same array/target nodenames as the ones configured 
		///   on the master and the corresponding equal number of 
		///   static sessions must be configured on the master
		///   
		///   The idle status of the discovery mode filer in the 
		///   configuration must match the status of the filer.
		/// </summary>
		[XmlElement("invalid-nodename-settings")]
		public InvalidNodenameSettingInfo InvalidNodenameSettings { get; set; }
}
}
