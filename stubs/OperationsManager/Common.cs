// Stands in for the Operations Manager SDK (Microsoft.EnterpriseManagement.Common) and the
// management server behind it: the exceptions that the SDK throws and the product's code catches.
using System;

namespace Microsoft.EnterpriseManagement.Common
{
    public class EnterpriseManagementException : Exception
    {
        public EnterpriseManagementException() { }
        public EnterpriseManagementException(string message) : base(message) { }
    }

    /// <summary>Thrown when the management server can't be reached.</summary>
    public class ServerDisconnectedException : EnterpriseManagementException
    {
        public ServerDisconnectedException(string message) : base(message) { }
    }

    /// <summary>Thrown when the SDK service of the management server is stopped.</summary>
    public class ServiceNotRunningException : EnterpriseManagementException
    {
    }

    /// <summary>Thrown when a user/password connect is refused.</summary>
    public class UnauthorizedAccessEnterpriseManagementException : EnterpriseManagementException
    {
        public UnauthorizedAccessEnterpriseManagementException(string message) : base(message) { }
    }

    public class ObjectNotFoundException : EnterpriseManagementException
    {
        public ObjectNotFoundException(string message) : base(message) { }
    }

    public class UniquenessConstraintException : EnterpriseManagementException
    {
        public UniquenessConstraintException(string message) : base(message) { }
    }

    /// <summary>Thrown for a criteria string the SDK can't parse.</summary>
    public class InvalidCriteriaException : EnterpriseManagementException
    {
        public InvalidCriteriaException(string message) : base(message) { }
    }

    /// <summary>Thrown when discovery data holds an object without all its key values.</summary>
    public class DiscoveryDataMissingKeyException : EnterpriseManagementException
    {
        public DiscoveryDataMissingKeyException(string message) : base(message) { }
    }
}

namespace Microsoft.EnterpriseManagement.Monitoring
{
    public class MonitoringException : Microsoft.EnterpriseManagement.Common.EnterpriseManagementException
    {
        public MonitoringException(string message) : base(message) { }
    }
}
