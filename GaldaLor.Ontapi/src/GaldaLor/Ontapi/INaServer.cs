/*
 * Describes a server endpoint: protocol, name, address, port, credentials and an unsecure override
 * flag.
 */
using System;
using System.Net;
namespace GaldaLor.Ontapi
{
    public interface INaServer
    {
        ServerProtocol Protocol { get; }
        string Name { get; }
        IPAddress Address { get; }
        int Port { get; }
        NetworkCredential Credentials { get; }
        bool ForceUseUnsecure { get; }
        /// <summary>
        /// Takes a request object and the expected result type. The caller casts the returned
        /// object.
        /// </summary>
        object Invoke(object req, Type resultType);
    }
}
