using System;
using System.ComponentModel;

namespace GaldaLor.Ontapi
{
    /// <summary>
    /// Carries the reply of an asynchronous invoke to NaApiInvokeCompletedEventHandler.
    /// </summary>
    public class NaApiInvokeCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        private readonly T result;

        public NaApiInvokeCompletedEventArgs(T result, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            this.result = result;
        }

        public T Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return result;
            }
        }
    }
}
