using System;

namespace GaldaLor.Ontapi
{
    /// <summary>
    /// The event data of NaApiInvokeCompletedEventHandler. Nothing raises that event, so it carries
    /// no members.
    /// </summary>
    public class NaApiInvokeCompletedEventArgs<T> : EventArgs
    {
    }
}
