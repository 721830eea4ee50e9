namespace GaldaLor.SystemCenter
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Virtual machine states. The numbers are fixed, with a gap between 3 and 32768, so code that
    /// casts integers to this enum depends on them. DataContract enums travel by member name, so
    /// renaming a member also breaks the exchange between services and clients.
    /// </summary>
    [DataContract]
    public enum M_EHyperV_VM_State
    {
        ///<summary>
        /// Unknown state of VM.
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Unknown = 0,

        ///<summary>
        /// The VM is in a state that does not match with any of the other state identifiers.
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Other = 1,

        ///<summary>
        /// The VM is started.
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Enabled = 2,

        ///<summary>
        /// The VM is shut off (analogous to off state on a physical computer).
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Disabled = 3,

        ///<summary>
        /// The VM is paused (analogous to suspended state on a physical computer).
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Paused = 32768,

        ///<summary>
        /// The VM is suspended (analogous to hibernated state on a physical computer).  VM Hibernations are not supported in this release.
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Suspended = 32769,

        ///<summary>
        /// The VM is busy starting.
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Starting = 32770,

        ///<summary>
        /// The VM is busy taking a snapshot.
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Snapshotting = 32771,

        ///<summary>
        /// The VM is busy moving to a new location.
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Migrating = 32772,

        ///<summary>
        /// The VM is busy saving its state.
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Saving = 32773,

        ///<summary>
        /// The VM is busy shutting down.
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Stopping = 32774,

        ///<summary>
        /// The VM is deleted. This state is purely informational, and your application must not rely on it. VMs in this state will soon be removed.
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Deleted = 32775,

        ///<summary>
        /// The VM is busy pausing.
        ///</summary>
        [EnumMember]
        eHyperV_VM_state_Pausing = 32776
    }
}
