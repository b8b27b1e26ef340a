/*
 * Builds the WCF pieces the service client needs. Both bindings use net.tcp with TLS 1.2 transport
 * security and no client credential. They lift message, buffer and reader limits to int.MaxValue,
 * send with a ten-minute timeout and never time out on receive. SetupClientEndpoint must run on a
 * created endpoint: it raises each operation's object graph limit and replaces standard server
 * certificate checks with an exact thumbprint comparison. CreateEndpoint pins the expected DNS
 * identity the server must present.
 */
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Selectors;
using System.Linq;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;

namespace DalviRo.Services
{
    [ExcludeFromCodeCoverage]
    public static class ServiceUtils
    {
        /// <summary>
        /// Transfer mode and client credential type can be changed per caller; the defaults give
        /// buffered transfer with no client certificate.
        /// </summary>
        public static NetTcpBinding CreateTcpBinding(TransferMode mode = TransferMode.Buffered, TcpClientCredentialType clientCredentialType = TcpClientCredentialType.None)
        {
            return new NetTcpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                MaxBufferPoolSize = 0,
                ReaderQuotas =
                {
                    MaxArrayLength = int.MaxValue,
                    MaxStringContentLength = int.MaxValue,
                },
                SendTimeout = new TimeSpan(0, 10, 0),
                ReceiveTimeout = TimeSpan.MaxValue,
                Security =
                {
                    Mode = SecurityMode.Transport,
                    Transport = { ClientCredentialType = clientCredentialType, SslProtocols = SslProtocols.Tls12 }
                },
                TransferMode = mode
            };
        }

        /// <summary>
        /// Builds a reliable, ordered session over net.tcp with no inactivity limit, then turns it
        /// into a custom binding so the pending channel limit can be set.
        /// </summary>
        public static Binding CreateDuplexTcpBinding()
        {
            var tcpBinding = new NetTcpBinding()
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferPoolSize = 0,
                MaxBufferSize = int.MaxValue,
                ReaderQuotas =
                {
                    MaxArrayLength = int.MaxValue,
                    MaxStringContentLength = int.MaxValue,
                },
                SendTimeout = new TimeSpan(0, 10, 0),
                ReceiveTimeout = TimeSpan.MaxValue, ReliableSession =
                {
                    InactivityTimeout = TimeSpan.MaxValue,
                    Enabled = true,
                    Ordered = true
                },

                Security =
                {
                    Mode = SecurityMode.Transport,
                    Transport = {SslProtocols = SslProtocols.Tls12, ClientCredentialType = TcpClientCredentialType.None},
                }
            };

            var bindingElementCollection = tcpBinding.CreateBindingElements();
            // Find cannot return null here, because Enabled = true ensures the reliable session
            // element is in the collection.
            bindingElementCollection.Find<ReliableSessionBindingElement>().MaxPendingChannels = 255;

            var binding = new CustomBinding(bindingElementCollection);
            // A CustomBinding made from elements gets its own default timeouts, so the
            // NetTcpBinding values are copied over.
            binding.SendTimeout = tcpBinding.SendTimeout;
            binding.ReceiveTimeout = tcpBinding.ReceiveTimeout;

            return binding;
        }

        public static EndpointAddress CreateEndpoint(string serviceUrl)
        {
            // The server's certificate must carry the DNS identity "ServerEndpoint", or the
            // connection is refused.
            return new EndpointAddress(new Uri(serviceUrl), new DnsEndpointIdentity("ServerEndpoint"));
        }

        public static void SetupClientEndpoint(ServiceEndpoint endpoint, string? serverThumbprint)
        {
            // Only operations that use the data contract serializer are changed; others keep their
            // limit.
            foreach (var operation in endpoint.Contract.Operations)
            {
                var dataContractBehavior = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (dataContractBehavior != null)
                {
                    dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                }
            }

            // Single throws if the endpoint has no ClientCredentials behavior or has more than
            // one.
            var credentials = endpoint.EndpointBehaviors.OfType<ClientCredentials>().Single();
            credentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.Custom;
            // With Custom mode, only this validator decides whether the server certificate is
            // accepted.
            credentials.ServiceCertificate.Authentication.CustomCertificateValidator = new ServerCertificateValidator(serverThumbprint);
        }

        /// <summary>
        /// Trusts the server's certificate only when it has the configured master thumbprint.
        /// </summary>
        private class ServerCertificateValidator : X509CertificateValidator
        {
            private readonly string? _thumbprint;

            public ServerCertificateValidator(string? thumbprint)
            {
                _thumbprint = thumbprint;
            }

            public override void Validate(X509Certificate2 certificate)
            {
                // The comparison ignores case, so "ab12" matches "AB12". Throwing here fails the
                // TLS negotiation and the call.
                if (!string.Equals(certificate.Thumbprint, _thumbprint, StringComparison.OrdinalIgnoreCase))
                    throw new SecurityNegotiationException("The server's certificate is not the configured master thumbprint");
            }
        }
    }
}
