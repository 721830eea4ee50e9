/*
 * Single one-way string callback, used as callback contract by services.
 */
namespace GaldaLor.SystemCenter
{
    using System.ServiceModel;

    public interface IGenericEvent
    {
        [OperationContract(IsOneWay = true)]
        void GenericMethod(string Param1);
    }
}
