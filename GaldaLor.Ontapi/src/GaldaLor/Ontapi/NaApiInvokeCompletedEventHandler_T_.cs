/*
 * Declares a generic handler that receives a sender and typed completion arguments.
 */
namespace GaldaLor.Ontapi
{
    public delegate void NaApiInvokeCompletedEventHandler<T>(object sender, NaApiInvokeCompletedEventArgs<T> e);
}
