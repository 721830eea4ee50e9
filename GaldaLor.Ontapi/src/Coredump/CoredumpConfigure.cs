using System;
using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Coredump
{
	/// <summary>
	/// Configure coredump subsystem.
	/// 
	/// 
	/// To perform a parameter-constraints scan, perform only the first step of the coredump-configure procedure.
	/// 
	/// Attributes:
	/// dump-attempts - indicates number of attempts should be made to get a complete, uncorrupted corefile from primary memory and transmit it to a remote Filer (or the service processor)/ attempts will be made to get a partial or corrupted corefile, which could be useful in debugging the cause of the failure.
	///  minfree - minimum number of un-allocated aggregate  block required for  commit point of coredump (dump or upload, or both) to occur.
	///  save-attempts - count indicates number of attempts should be made to save a complete, uncorrupted corefile to disk. 
	///  sparsecore - whether to enable sparsecore.
	/// </summary>
	[XmlRoot("coredump-configure")]
	public class CoredumpConfigure : NaApi<CoredumpConfigureResult>
	{
		/// <summary>
		/// count at the time of the failure indicates how many   total attempts should be made to get a complete, uncorrupted corefile from primary memory and transmit it to a remote Filer (or the service processor)/ Set count to 0 will disable dump operation. The 0 indicates a value (zero) with no other allowed output or formatting. Attempts will be made to dump a partial or corrupted corefile, which could be useful in debugging the cause of the failure. If a core file upload to a remote system (or SP) fails the maximum number of attempts set with 'dump-attempts', then the attempt will be made to save the corefile to local disk aggregate if the 'save-attempts' attribute is non-zero.
		/// </summary>
		[XmlElement("dump-attempts"), Required]
		[Range(0L, 10L)]
		public int? DumpAttempts { get; set; }

		/// <summary>
		/// minimum number of un-allocated aggregate (dump or partition, or both) block required for minfree commit point of coredump to occur.  This parameter does not exist anymore but the element is still supported for backward compatibility only.
		/// </summary>
		[XmlElement("minfree"), Required]
		[Range(0d, 9223372036854775807d)]
		public decimal? Minfree { get; set; }

		/// <summary>
		/// count at the time of the failure indicates how many attempts should be made to save a complete, uncorrupted corefile to partition (or disk, if partition is not available). Set count to 0 will disable both dump and save. Attempts will be made to save a partial or corrupted corefile, which could be useful in debugging the cause of the failure. If attempt to save a core file partition fails the maximum number of attempts set with 'save-attempts', then the core will instead be stored to an aggregate. 
		/// </summary>
		[XmlElement("save-attempts"), Required]
		[Range(0L, 10L)]
		public int? SaveAttempts { get; set; }

		/// <summary>
		/// Enables sparsecore. If the sparsecore mechanism is enabled, then only a subsystem of kernel executable memory constituting 20 percent (20G/100G) of core or kernel executble memory whichever is min is dumped or saved. The sparsecore will  be dumped or saved  only if no subsystem is mentioned.
		/// </summary>
		[XmlElement("sparsecore"), Required]
		public bool? Sparsecore { get; set; }
	}


	/// <summary>
	/// Empty result: only ApiResult status is returned.
	/// </summary>
	[XmlRoot("results")]
	public class CoredumpConfigureResult : ApiResult
	{
	}
}
