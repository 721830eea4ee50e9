using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Disk
{
	/// <remarks/>
	[XmlRoot("maint-disk-name")]
	public class MaintDiskName : NaSerializable
	{
	}
}
