/*
 * Contract for an item with a settable name and type.
 */
using System;

namespace GaldaLor.SystemCenter
{
    public interface IScAppInstance
    {
        string Name { get; set; }
        string Type { get; set; }
    }
}
