using System;
using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Cifs
{
	/// <summary>
	/// Fetch data related to CIFS clients with highest traffic,
	///  i.e., the top CIFS clients. This API creates a tag-id which is
	///  an abstraction of a persisted 'cifs-top' result.
	/// 
	///  If records in the top result are less than or equal to
	///  the maximum value set for batch (in cifs-top-iter-next), then
	///  the summary field of the cifs-top-iter-next result is
	///  also set. The client should call cifs-top-iter-next API
	///  to fetch the result records in one or more chunks based on
	///  the batch size specified in cifs-top-iter-next API.
	/// 
	///  The server automatically calls cifs-top-iter-end, when all the records of the
	///  query are returned. In the case of an unexpected
	///  failure of the client (e.g. application died before it
	///  could call cifs-top-iter-end), the server may have to terminate
	///  the query based on a timeout of 60 secs.
	/// </summary>
	[XmlRoot("cifs-top-iter-start")]
	public class CifsTopIterStart : NaApi<CifsTopIterStartResult>
	{
		/// <summary>
		/// Backs Maxclients so its setter can set MaxclientsSpecified.
		/// </summary>
		private Int64? maxclients;

		/// <summary>
		/// You can specify average to be in two ways: ops-per-sec or us-per-op.
		/// </summary>
		[XmlElement("avgtype")]
		public string Avgtype { get; set; }

		/// <summary>
		/// This control the number max clients to be fetched for sorting.
		/// </summary>
		[XmlElement("maxclients")]
		public Int64? Maxclients
		{
			get { return maxclients; }
			set
			{
				maxclients = value;
				// Setting any value marks maxclients for output; leaving it unassigned lets the
				// server choose.
				MaxclientsSpecified = true;
			}
		}

		/// <summary>
		/// False by default, so maxclients is omitted unless the caller sets the property.
		/// </summary>
		[XmlIgnore]
		public bool MaxclientsSpecified;

		/// <summary>
		/// You can specify sortgroup to be cifs, nfs or system(default).
		/// </summary>
		[XmlElement("sortgroup")]
		public string Sortgroup { get; set; }
	}


	/// <summary>
	/// Results for cifs-top-iter-start.
	/// </summary>
	[XmlRoot("results")]
	public class CifsTopIterStartResult : ApiResult
	{
		/// <summary>
		/// The number of clients who are as part of this 'tag'  and yet to be returned back to the client.
		/// </summary>
		[XmlElement("records")]
		[Required]
		public Int64? Records { get; set; }

		/// <summary>
		/// A  reference to the context belonging to group of counter(s) that satisfy the query.
		/// </summary>
		[XmlElement("tag")]
		[Required]
		public string Tag { get; set; }
	}
}
