/*
 * Object tree node with name, type, parent, children and an untyped data holder.
 */
namespace GaldaLor.SystemCenter
{
    using System.Collections.Generic;

    public interface IScObject
    {
        string Name { get; set; }
        string Type { get; set; }
        IScObject Parent { get; set; }
        List<IScObject> ChildObjects { get; set; }
        object Dataholder { get; set; }
    }
}
