// Part of the service program. Mono's duplex client hands a reply
// to the waiting call only when its action is one of the operation's reply actions; a fault sent
// with the fault contract's action is thrown on the client's receive loop instead, and the call
// hangs until its timeout. So the services' faults go out under the operation's reply action; the
// ScFault detail is unchanged, and a client matches it by its detail type.
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace GaldaLor.SystemCenter
{
    public class ScFaultReplyBehavior : BehaviorExtensionElement, IServiceBehavior, IErrorHandler
    {
        public override Type BehaviorType
        {
            get { return typeof(ScFaultReplyBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new ScFaultReplyBehavior();
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher dispatcher in serviceHostBase.ChannelDispatchers)
                dispatcher.ErrorHandlers.Add(this);
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        public bool HandleError(Exception error)
        {
            return false;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            OperationContext context = OperationContext.Current;
            FaultException faultException = error as FaultException;
            if (context == null || faultException == null)
                return;
            string action = context.IncomingMessageHeaders.Action;
            foreach (DispatchOperation operation in context.EndpointDispatcher.DispatchRuntime.Operations)
            {
                if (operation.Action == action)
                    fault = Message.CreateMessage(version, faultException.CreateMessageFault(), operation.ReplyAction);
            }
        }
    }
}
