/*
 * Storage system connection details: system name, user, password and the transport protocol type
 * from GaldaLor.Ontapi.
 */
namespace GaldaLor.SystemCenter
{
    using System;
    using GaldaLor.Ontapi;

    public interface IStorageSystem
    {
        String SystemName { get; set; }
        String UserName { get; set; }
        String Password { get; set; }
        ServerProtocol TransportProtocol { get; set; }
    }
}
