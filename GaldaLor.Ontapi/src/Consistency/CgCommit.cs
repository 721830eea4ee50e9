using System;
using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Consistency
{
	/// <summary>
	/// Commits the cg object.
	/// </summary>
	[XmlRoot("cg-commit")]
	public class CgCommit : NaApi<CgCommitResult>
	{
		/// <summary>
		/// The CG Id for the CG to commit.
		/// </summary>
		[XmlElement("cg-id")]
		[Required]
		public Int64? CgId { get; set; }
	}


	/// <summary>
	/// Carries only ApiResult status; commit success is known from the absence of an error.
	/// </summary>
	[XmlRoot("results")]
	public class CgCommitResult : ApiResult
	{
	}
}
