/*
 * Holds five RPC totals read from an rpc-data-info element. Each total is marked Required and
 * bounded by a Range marker that starts at 0.
 */
namespace GaldaLor.Ontapi.Filer.Nfs {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("rpc-data-info")]
	public class RpcDataInfo : NaSerializable {
		/// <summary>
		/// The 32-bit totals are bounded at 4294967295, which is 2^32 - 1, so they fit easily in a
		/// long.
		/// </summary>
		private long? BadcallsTotalField;
		private long? BadlenTotalField;
		/// <summary>
		/// calls-total may reach 18446744073709551615, which is 2^64 - 1 and above the long maximum
		/// of 9223372036854775807. That is why this field is a decimal and not a long.
		/// </summary>
		private decimal? CallsTotalField;
		private long? NullrecvTotalField;
		private long? XdrcallTotalField;

		[XmlElement("badcalls-total")]
		[Required()]
		[Range(0, 4294967295)]
		public long? BadcallsTotal {
			get { return BadcallsTotalField; }
			set { BadcallsTotalField = value; }
		}

		[XmlElement("badlen-total")]
		[Required()]
		[Range(0, 4294967295)]
		public long? BadlenTotal {
			get { return BadlenTotalField; }
			set { BadlenTotalField = value; }
		}

		[XmlElement("calls-total")]
		[Required()]
		[Range(0, 18446744073709551615)]
		public decimal? CallsTotal {
			get { return CallsTotalField; }
			set { CallsTotalField = value; }
		}

		[XmlElement("nullrecv-total")]
		[Required()]
		[Range(0, 4294967295)]
		public long? NullrecvTotal {
			get { return NullrecvTotalField; }
			set { NullrecvTotalField = value; }
		}

		[XmlElement("xdrcall-total")]
		[Required()]
		[Range(0, 4294967295)]
		public long? XdrcallTotal {
			get { return XdrcallTotalField; }
			set { XdrcallTotalField = value; }
		}

	} // RpcDataInfo

} // namespace GaldaLor.Ontapi.Filer.Nfs
