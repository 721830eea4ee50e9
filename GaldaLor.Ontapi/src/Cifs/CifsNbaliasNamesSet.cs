using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Cifs
{
	/// <summary>
	/// Sets CIFS NBAlias list to the new given one. Overrides existing one.
	/// </summary>
	/// <remarks/>
	[XmlRoot("cifs-nbalias-names-set")]
	public class CifsNbaliasNamesSet : NaApi<CifsNbaliasNamesSetResult>
	{
		///<remarks/>
		[XmlArray("nbalias-names"), XmlArrayItem("nbalias-name-info")]
		public NbaliasNameInfo[] NbaliasNames { get; set; }
	}

	///<remarks/>
	[XmlRoot("results")]
	public class CifsNbaliasNamesSetResult : ApiResult
	{
		///<remarks/>
		[XmlArray("nbalias-names"), XmlArrayItem("nbalias-name-info")]
		public NbaliasNameInfo[] NbaliasNames { get; set; }
	}
}
