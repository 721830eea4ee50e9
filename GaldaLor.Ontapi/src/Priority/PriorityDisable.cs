using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Priority {
    /// <summary type="request">
    /// <para>
    /// The priority-disable API stops the priority scheduler.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("priority-disable")]
    public class PriorityDisable : NaApi<PriorityDisableResult> { 

    }
}
