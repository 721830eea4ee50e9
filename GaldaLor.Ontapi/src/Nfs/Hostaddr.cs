using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Nfs
{
    /// <summary>
    /// One host name or address, written as the text of a hostaddr element.
    /// </summary>
    [XmlRoot("hostaddr")]
    public class Hostaddr : NaSerializable
    {
        [XmlText]
        public string Address { get; set; }
    }
}
