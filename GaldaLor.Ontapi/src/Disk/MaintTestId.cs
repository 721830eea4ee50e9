using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Disk
{
	/// <summary>
	/// A SpinFailed diagnostic test
	/// </summary>
	[XmlRoot("maint-test-id")]
	public class MaintTestId : NaSerializable
	{
	}
}
