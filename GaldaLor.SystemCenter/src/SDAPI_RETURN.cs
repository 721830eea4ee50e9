namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// API return codes grouped by range: 0 to 1 success or no operation, 100s general errors, 300s
    /// datasets, 400s provisioning, 500 snapshots. Keep new codes inside their group's range.
    /// </summary>
    public enum SDAPI_RETURN
    {
        ///<summary>
        /// The operation was completed successfully.
        ///</summary>
        SDAPI_SUCCESS = 0,

        ///<summary>
        /// No operation was performed.
        ///</summary>
        SDAPI_NO_OPERATION = 1,

        ///<summary>
        /// Access denied.
        ///</summary>
        SDAPI_ACCESS_DENIED = 100,

        ///<summary>
        /// Invalid user input.
        ///</summary>
        SDAPI_INVALID_INPUT = 101,

        ///<summary>
        /// Internal Error.
        ///</summary>
        SDAPI_INTERNAL_ERROR = 102,

        ///<summary>
        /// The resource was not found on the host.
        ///</summary>
        SDAPI_NO_HOST_ENTITY = 103,

        ///<summary>
        /// The object does not exist on the storage system.
        ///</summary>
        SDAPI_OBJECT_DOES_NOT_EXIST = 104,

        ///<summary>
        /// The operation was partially successful.
        ///</summary>
        SDAPI_PARTIAL_SUCCESS = 105,

        ///<summary>
        /// DataFabric Manager Server is not configured.
        ///</summary>
        SDAPI_DFM_NOT_CONFIGURED = 106,

        ///<summary>
        /// DataFabric Manager Server is not present.
        ///</summary>
        SDAPI_DFM_NOT_PRESENT = 107,

        ///<summary>
        /// The Mount Point was not found
        ///</summary>
        SDAPI_MOUNTPOINT_DOES_NOT_EXISTS = 108,

        ///<summary>
        /// The ONTAP revision is unsupported.
        ///</summary>
        SDAPI_UNSUPPORTED_ONTAP_VERSION = 109,

        ///<summary>
        /// The storage resource is not valid.
        ///</summary>
        SDAPI_INVALID_STORAGE_RESOURCE = 110,

        ///<summary>
        /// Host initiator is not registered with the storage system.
        ///</summary>
        SDAPI_NO_HOST_INITIATORS = 111,

        ///<summary>
        /// DataFabric Manager Server operation is not supported
        ///</summary>
        SDAPI_DFM_NOT_SUPPORTED = 112,

        ///<summary>
        /// No dataset was found.
        ///</summary>
        SDAPI_DATASET_NOT_PRESENT = 300,

        ///<summary>
        /// Dataset already exists.
        ///</summary>
        SDAPI_DATASET_MEMBER_ALREADY_EXISTS = 301,

        ///<summary>
        /// An attempt was made to modify a read-only dataset.
        ///</summary>
        SDAPI_DATASET_ILLEGAL_OPERATION = 302,

        ///<summary>
        /// No backup relationship was found wtih the specified destination.
        ///</summary>
        SDAPI_DATASET_NO_BACKUP_RELATIONSHIP = 303,

        ///<summary>
        /// No backup version of the dataset exists.
        ///</summary>
        SDAPI_DATASET_BACKUP_DOES_NOT_EXIST = 304,

        ///<summary>
        /// Storage on the clone is read-only.
        ///</summary>
        SDAPI_DATASET_READONLY_CLONE = 305,

        ///<summary>
        /// The LUN specified already exists.
        ///</summary>
        SDAPI_PROVISION_LUN_ALREADY_EXIST = 400,

        ///<summary>
        /// The LUN size is too small.
        ///</summary>
        SDAPI_PROVISION_INVALID_LUN_SIZE = 401,

        ///<summary>
        /// Snapshot name already exists.
        ///</summary>
        SDAPI_SNAP_NAME_ALREADY_EXISTS = 500
    }
}
