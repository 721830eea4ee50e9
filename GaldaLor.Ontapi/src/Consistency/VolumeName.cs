using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Consistency
{
    /// <summary>
    /// One volume of a consistency group, written as the text of a volume-name element.
    /// </summary>
    [XmlRoot("volume-name")]
    public class VolumeName : NaSerializable
    {
        [XmlText]
        public string Name { get; set; }
    }
}
