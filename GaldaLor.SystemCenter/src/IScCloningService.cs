/*
 * WCF service contract with two operations: one creates clones from a request and one returns a
 * status. Both operations can return ScFault faults, and clients must supply an IGenericEvent
 * callback.
 */
using System.ServiceModel;

namespace GaldaLor.SystemCenter
{
    [ServiceContract(CallbackContract = typeof(IGenericEvent))]
    public interface IScCloningService : IScServiceProvider
    {
        [OperationContract]
        [FaultContract(typeof(ScFault))]
        ScCreateCloneResponse CreateClone(ScCreateCloneRequest request);


        [FaultContract(typeof(ScFault))]
        [OperationContract]
        SmGetStatusResponse GetStatus(SmGetStatusRequest id);
    }
}
