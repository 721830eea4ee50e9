/*
 * Declares a progress callback that receives only the event arguments and no sender.
 */
using System.ComponentModel;
namespace GaldaLor.Ontapi
{
    public delegate void NaApiProgressChangedEventHandler(ProgressChangedEventArgs e);
}
