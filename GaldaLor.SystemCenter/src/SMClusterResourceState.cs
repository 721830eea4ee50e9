/*
 * Serializable data contract enum of cluster resource states, from unknown through inherited,
 * online, offline and failed to the pending states.
 */
namespace GaldaLor.SystemCenter
{
    using System;
    using System.Runtime.Serialization;

    [Serializable()]
    [DataContract]
    public enum SMClusterResourceState
    {
        /// <summary>
        /// At -1 this sits below every other value, which are all zero or more.
        /// </summary>
        [EnumMember]
        ClusterResourceStateUnknown = -1,
        [EnumMember]
        ClusterResourceInherited = 0,
        [EnumMember]
        ClusterResourceInitializing = 1,
        [EnumMember]
        ClusterResourceOnline = 2,
        [EnumMember]
        ClusterResourceOffline = 3,
        [EnumMember]
        ClusterResourceFailed = 4,
        /// <summary>
        /// The pending states start at 128, leaving a gap after Failed at 4; OnlinePending is 129
        /// and OfflinePending is 130.
        /// </summary>
        [EnumMember]
        ClusterResourcePending = 128,
        [EnumMember]
        ClusterResourceOnlinePending = 129,
        [EnumMember]
        ClusterResourceOfflinePending = 130
    }
}
