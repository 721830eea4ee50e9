/*
 * ScMessage carries an ScOperationId of host and id, ScResponse adds an SCResult, and
 * ScStatusEventResponse adds nothing to its base. The fields are data members, so the operation id
 * and the result are what the data contract sends.
 */
using System.Runtime.Serialization;

namespace GaldaLor.SystemCenter
{
    [DataContract]
    public class ScMessage
    {
        #region Constructor
        public ScMessage()
        {
        }

        /// <summary>
        /// Fills in the ScOperationId created by the field initializer, which runs before this
        /// body.
        /// </summary>
        public ScMessage(string strHost, string strId)
        {
            operationId.Host = strHost;
            operationId.Id = strId;
        }

        #endregion

        #region Fields
        /// <summary>
        /// DataContractSerializer does not run constructors or field initializers when reading, so
        /// after deserialization this holds only what the stream supplied.
        /// </summary>
        [DataMember]
        protected ScOperationId operationId = new ScOperationId();
        #endregion

        #region Properties
        public virtual ScOperationId Id
        {
            get
            {
                return operationId;
            }
            set
            {
                operationId = value;
            }
        }
        #endregion


    }

    /// <summary>
    /// Carries the result with the operation id inherited from ScMessage.
    /// </summary>
    [DataContract]
    public class ScResponse : ScMessage
    {


        #region Constructor

        public ScResponse()
        {
        }

        #endregion

        #region Fields
        [DataMember]
        protected SCResult scResult = new SCResult();

        #endregion

        #region Properties
        public SCResult Result
        {
            get
            {
                return scResult;
            }
            set
            {
                scResult = value;
            }
        }
        #endregion
    }

    [DataContract]
    public class ScStatusEventResponse : ScResponse
    {
        #region Constructors
        public ScStatusEventResponse()
        {
        }


        #endregion
    }
}
