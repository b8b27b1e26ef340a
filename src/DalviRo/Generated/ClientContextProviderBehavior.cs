/*
 * An endpoint behavior that adds one header to every outgoing request message. Subclasses give the
 * header name and the text that GenerateValue returns. When the client applies the behavior, it
 * registers an inspector. Before each send, that inspector calls the value generator and adds the
 * header with an empty namespace. The other endpoint behavior hooks do nothing.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace DalviRo.Generated
{
    public abstract class ClientContextProviderBehavior : IEndpointBehavior
    {
        public abstract string FieldHeaderName { get; }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {

        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // The method group binds to the overload that takes a Message, which by default
            // forwards to the parameterless GenerateValue.
            clientRuntime.ClientMessageInspectors.Add(new ClientInspector(FieldHeaderName, GenerateValue));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {

        }

        public void Validate(ServiceEndpoint endpoint)
        {

        }


        protected abstract string GenerateValue();

        /// <summary>
        /// Override this to build the value from the outgoing message itself.
        /// </summary>
        protected virtual string? GenerateValue(Message message)
        {
            return GenerateValue();
        }

        private class ClientInspector : IClientMessageInspector
        {
            private readonly Func<Message, string> valueGenerator;

            public string HeaderName { get; }

            public ClientInspector(string headerName, Func<Message, string> valueGenerator)
            {
                this.valueGenerator = valueGenerator;
                HeaderName = headerName;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState)
            {
            }

            public object BeforeSendRequest(ref Message request, IClientChannel channel)
            {
                var value = valueGenerator.Invoke(request);
                // A null value means the header is left out. An empty string still produces the
                // header.
                if (value != null)
                    request.Headers.Add(MessageHeader.CreateHeader(HeaderName, string.Empty, value));
                // Null is returned as correlation state because AfterReceiveReply does not use it.
                return null;
            }
        }
    }
}
