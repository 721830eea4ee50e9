using GaldaLor.SystemCenter;

namespace GaldaLor.SystemCenter
{
    /// Operation object classes

    //Generic Operation object class
    public class ScOperation
    {
        /// <summary>
        /// Unique Identifier for an operation
        /// </summary>
        protected string _operationId;

        /// <summary>
        /// To store the machine name for local and remote operations
        /// </summary>
        protected string sMachineName;

        /// <summary>
        /// To store the Operation state
        /// </summary>
        protected ScOperationStatus _status;

        /// <summary>
        /// Name of the operation
        /// </summary>
        protected string _operationName;

        /// <summary>
        /// To hold the result of the operation
        /// </summary>
        protected ScException _result;

        /// <summary>
        /// The disconnect cmdlet's SetOperationStatus reads this. Only Done, Failed and Aborted
        /// mark the progress as completed; any other value only wakes the progress thread.
        /// </summary>
        public ScOperationStatus OperationStatus
        {
            get { return this._status; }
            set { this._status = value; }
        }

        // The operation name
        public string operationName
        {
            get { return this._operationName; }
            set { this._operationName = value; }
        }

        public string OperationId
        {
            get { return this._operationId; }
            set { this._operationId = value; }
        }

        /// <summary>
        /// Read-only. The machine name can be set only through a constructor.
        /// </summary>
        public string MachineName
        {
            get { return sMachineName; }
        }

        /// <summary>
        /// Returns an empty string, not the type name, so string conversion of an operation shows
        /// no text.
        /// </summary>
        public override string ToString()
        { return ""; }

        /// <summary>
        /// The status is not set here, so it keeps the enum default, which is OperationDone because
        /// that member comes first.
        /// </summary>
        public ScOperation(string sMachineName)
        {
            this.sMachineName = sMachineName;
        }
        /// <summary>
        /// The result starts as null, meaning no outcome has been recorded yet.
        /// </summary>
        public ScOperation(ScOperationStatus status, string sMachineName)
        {
            this._status = status;
            this.sMachineName = sMachineName;
            _result = null;
        }



        /// <summary>
        /// Return the result of an operation if any
        /// </summary>
        public ScException OperationResult
        {
            // Null until an outcome is assigned. Callers must treat null as "no result yet", not
            // as success.
            get { return _result; }
            set { _result = value; }
        }

    }

    // Operation for New-Storage cmdlet
    public class NewStorageOperation : ScOperation
    {
        protected ScCreateStorageRequest m_scCreateStorageRequest;
        protected ScCreateStorageResponse m_scCreateStorageResponse;

        /// <summary>
        /// Each typed operation starts as OperationNotStarted with an empty machine name. The
        /// request is kept as passed in, and the response stays null until it is assigned.
        /// </summary>
        public NewStorageOperation(ScCreateStorageRequest request)
            : base(ScOperationStatus.OperationNotStarted, "")
        {
            m_scCreateStorageRequest = request;
        }

        /// <summary>
        /// Return the new sotrage request object of an operation if any
        /// </summary>
        public ScCreateStorageRequest CreateStorageRequest
        {
            get { return m_scCreateStorageRequest; }
            set { m_scCreateStorageRequest = value; }
        }

        /// <summary>
        /// Return the new sotrage response object of an operation if any
        /// </summary>
        public ScCreateStorageResponse CreateStorageResponse
        {
            // Null until a response has been stored.
            get { return m_scCreateStorageResponse; }
            set { m_scCreateStorageResponse = value; }
        }



    }


    // Operation for Connect-Storage cmdlet
    public class ConnectStorageOperation : ScOperation
    {
        protected ScConnectStorageRequest m_scConnectStorageRequest;
        protected ScConnectStorageResponse m_scConnectStorageResponse;

        /// <summary>
        /// Same pattern as the other operations: not started, empty machine name, request kept as
        /// given.
        /// </summary>
        public ConnectStorageOperation(ScConnectStorageRequest request)
            : base(ScOperationStatus.OperationNotStarted, "")
        {
            m_scConnectStorageRequest = request;
        }

        /// <summary>
        /// Return the connect storage request object of an operation if any
        /// </summary>
        public ScConnectStorageRequest ConnectStorageRequest
        {
            get { return m_scConnectStorageRequest; }
            set { m_scConnectStorageRequest = value; }
        }

        /// <summary>
        /// Return the connect sotrage response object of an operation if any
        /// </summary>
        public ScConnectStorageResponse ConnectStorageResponse
        {
            get { return m_scConnectStorageResponse; }
            set { m_scConnectStorageResponse = value; }
        }

    }

    // Operation for Disconnect-Storage cmdlet
    public class DisconnectStorageOperation : ScOperation
    {
        protected ScDisconnectStorageRequest m_scDisconnectStorageRequest;
        protected ScDisconnectStorageResponse m_scDisconnectStorageResponse;

        /// <summary>
        /// Built by Disconnect-Storage and passed both to its delegator and to the progress thread,
        /// so both see the same status object.
        /// </summary>
        public DisconnectStorageOperation(ScDisconnectStorageRequest request)
            : base(ScOperationStatus.OperationNotStarted, "")
        {
            m_scDisconnectStorageRequest = request;
        }

        /// <summary>
        /// Return the Disconnect storage request object of an operation if any
        /// </summary>
        public ScDisconnectStorageRequest DisconnectStorageRequest
        {
            get { return m_scDisconnectStorageRequest; }
            set { m_scDisconnectStorageRequest = value; }
        }

        /// <summary>
        /// Return the disconnect sotrage response object of an operation if any
        /// </summary>
        public ScDisconnectStorageResponse DisconnectStorageResponse
        {
            get { return m_scDisconnectStorageResponse; }
            set { m_scDisconnectStorageResponse = value; }
        }

    }

    // Operation for Remove-Storage cmdlet
    public class DeleteStorageOperation : ScOperation
    {
        protected ScDeleteStorageRequest m_scDeleteStorageRequest;
        protected ScDeleteStorageResponse m_scDeleteStorageResponse;

        /// <summary>
        /// Same pattern: not started, empty machine name, request kept as given.
        /// </summary>
        public DeleteStorageOperation(ScDeleteStorageRequest request)
            : base(ScOperationStatus.OperationNotStarted, "")
        {
            m_scDeleteStorageRequest = request;
        }

        /// <summary>
        /// Return the delete storage request object of an operation if any
        /// </summary>
        public ScDeleteStorageRequest DeleteStorageRequest
        {
            get { return m_scDeleteStorageRequest; }
            set { m_scDeleteStorageRequest = value; }
        }

        /// <summary>
        /// Return the delete sotrage response object of an operation if any
        /// </summary>
        public ScDeleteStorageResponse DeleteStorageResponse
        {
            get { return m_scDeleteStorageResponse; }
            set { m_scDeleteStorageResponse = value; }
        }

    }
    /// <summary>
    /// Operation handling for New-Clone operation
    /// </summary>
    public class NewCloneOperation : ScOperation
    {
        protected ScCreateCloneRequest m_scCloneRequest;
        protected ScCreateCloneResponse m_scCloneResponse;

        /// <summary>
        /// Same pattern: not started, empty machine name, request kept as given.
        /// </summary>
        public NewCloneOperation(ScCreateCloneRequest request)
            : base(ScOperationStatus.OperationNotStarted, "")
        {
            m_scCloneRequest = request;
        }

        /// <summary>
        /// Return the new clone request object of an operation if any
        /// </summary>
        public ScCreateCloneRequest CreateCloneRequest
        {
            get { return m_scCloneRequest; }
            set { m_scCloneRequest = value; }
        }

        /// <summary>
        /// Return the new clone response object of an operation if any
        /// </summary>
        public ScCreateCloneResponse CreateCloneResponse
        {
            get { return m_scCloneResponse; }
            set { m_scCloneResponse = value; }
        }



    }

}
