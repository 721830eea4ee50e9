using System;

namespace GaldaLor.Ontapi
{
    /// <summary>
    /// Base of every failure talking to a storage controller.
    /// </summary>
    public class NaException : Exception
    {
        public NaException(string message) : base(message) { }
        public NaException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// The controller could not be reached, did not answer in time, or its answer could not be
    /// read as a reply.
    /// </summary>
    public class NaConnectionException : NaException
    {
        public NaConnectionException(string message) : base(message) { }
        public NaConnectionException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// What the user can do about it, from the Api resources.
        /// </summary>
        public string GetCorrectiveAction()
        {
            return Api.Properties.Resources.NaConnectionExceptionCorrectiveAction;
        }
    }

    /// <summary>
    /// The secure (HTTPS) connection could not be set up: handshake or certificate failure.
    /// </summary>
    public class NaConnectionSSLException : NaConnectionException
    {
        public NaConnectionSSLException(string message) : base(message) { }
        public NaConnectionSSLException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// The controller refused the credentials (HTTP 401).
    /// </summary>
    public class NaAuthException : NaException
    {
        public NaAuthException(string message) : base(message) { }
        public NaAuthException(string message, Exception inner) : base(message, inner) { }
    }
}
