using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.SystemApi
{
    /// <summary>
    /// Runs one console command; each word is an arg element, Priv the privilege level.
    /// </summary>
    [XmlRoot("system-cli")]
    public class SystemCli : NaApi<SystemCliResult>
    {
        [XmlArray("args")]
        [XmlArrayItem("arg")]
        [Required]
        public string[] Args { get; set; }

        [XmlElement("priv")]
        public string Priv { get; set; }
    }
}
