/*
 * WCF contract with one one-way ScEventMessage progress operation.
 */
namespace GaldaLor.SystemCenter
{
    using System.ServiceModel;

    [ServiceContract]
    public interface ISMEvent
    {
        [OperationContract(IsOneWay = true)]
        void OperationProgressEvent(ScEventMessage evt);
    }
}
