/*
 * Describes the aggr-scrub-resume call as an XML request whose root element has one optional
 * aggregate child. It is paired with an empty results type, so the reply carries nothing beyond
 * what ApiResult holds.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Aggr
{
#region aggr-scrub-resume
	/// <summary>
	/// aggr-scrub-resume
    /// </summary>

	[XmlRoot("aggr-scrub-resume")]
	public class AggrScrubResume : NaApi<AggrScrubResumeResult>
	{
		/// <summary>
		/// No Required mark, so Aggregate may stay null; XmlSerializer then leaves the aggregate
		/// element out.
		/// </summary>
		private string AggregateField;
		/// <summary>
		/// aggregate
		/// </summary>
		[XmlElement("aggregate")]
		public string Aggregate 
		{
			get{ return this.AggregateField; }
			set{ this.AggregateField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// aggr-scrub-resume Results.
	/// </summary>
	[XmlRoot("results")]
	public class AggrScrubResumeResult : ApiResult
	{
	}
#endregion

}
