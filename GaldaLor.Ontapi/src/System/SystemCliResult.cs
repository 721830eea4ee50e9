using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.SystemApi
{
    /// <summary>
    /// Reply to system-cli: the console output and the command's result value.
    /// </summary>
    [XmlRoot("results")]
    public class SystemCliResult : ApiResult
    {
        [XmlElement("cli-output")]
        public string CliOutput { get; set; }

        [XmlElement("cli-result-value")]
        public int? CliResultValue { get; set; }
    }
}
