using System.Xml.Linq;
using TestSupport;

namespace GaldaLor.OM.Storage.Tasks.Tests
{
    /// <summary>
    /// filer1 and filer2 of the sample and a third controller with a wrong stored password, in a
    /// store that is also reachable as "localhost", the management server the tasks sign in to.
    /// </summary>
    public sealed class TasksFixture : ControllerFixture
    {
        public TasksFixture() : base("127.0.4.1", "127.0.4.2", "127.0.4.3")
        {
            XDocument store = XDocument.Load(StorePath);
            store.Root.Element("managementServer").AddAfterSelf(new XElement("managementServer", new XAttribute("name", "localhost")));
            store.Save(StorePath);
        }
    }
}
