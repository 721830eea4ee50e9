using System;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi
{
    /// <summary>
    /// Base of every reply. The reply's root element is always &lt;results&gt;; its attributes
    /// status ("passed" or "failed"), reason and errno (0 when the call passed) are read here,
    /// the payload elements by the subclass.
    /// </summary>
    [XmlRoot("results")]
    public class ApiResult : NaSerializable
    {
        [XmlAttribute("status")]
        public string APIStatus { get; set; }

        [XmlAttribute("reason")]
        public string FailureReason { get; set; }

        [XmlAttribute("errno")]
        public int Errno { get; set; }

        /// <summary>True when the status is "failed" (in any case).</summary>
        [XmlIgnore]
        public bool Failed
        {
            get { return "failed".Equals(APIStatus, StringComparison.OrdinalIgnoreCase); }
        }
    }
}
