/*
 * Registers the WCF client for IExternalApiProvider. It connects over net.tcp to the given server
 * on port 22713. When the client is activated, the endpoint is set up with the configured master
 * thumbprint, and two header behaviors are added. One sends the user's ticket and one sends the
 * request's cancellation key. UseWcfSafeRelease lets Autofac dispose the client without a faulted
 * channel throwing.
 */
using Autofac;
using Autofac.Core;
using Autofac.Integration.Wcf;
using DalviRo.Generated;
using ExternalApiInterface;
using System.ServiceModel;

namespace DalviRo.Services
{
    // ReSharper disable once ClassNeverInstantiated.Global
    class ServiceModule : Module
    {
        private readonly string _server;

        public ServiceModule(string server)
        {
            _server = server;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(x => new ExternalApiProviderClient(ServiceUtils.CreateTcpBinding(),
                        ServiceUtils.CreateEndpoint($"net.tcp://{_server}:22713/ExternalApiInterface.Module/ExternalApiProvider.svc/ExternalApiProvider")))
                    .OnActivated(x => ServiceUtils.SetupClientEndpoint(x.Instance.Endpoint, x.Context.Resolve<IConfiguration>()["Sellenix:MasterThumbprint"]))
                    .OnActivated(x =>
                        {
                            // The behaviors must be on the endpoint before the first call opens
                            // the channel, since ApplyClientBehavior only runs at that point.
                            x.Instance.Endpoint.EndpointBehaviors.Add(CreateContextBehavior(x));
                            x.Instance.Endpoint.EndpointBehaviors.Add(CreateCancellationContextBehavior(x));
                        })
                    .As<IExternalApiProvider>()
                .UseWcfSafeRelease();
        }

        private static ContextBehavior CreateContextBehavior(IActivatedEventArgs<object> x)
        {
            // The behavior keeps the resolving scope and begins a child scope for each message to
            // reach IHttpContextAccessor.
            return new ContextBehavior(x.Context.Resolve<ILifetimeScope>());
        }

        private static CancellationContextBehavior CreateCancellationContextBehavior(IActivatedEventArgs<object> x)
        {
            return new CancellationContextBehavior(x.Context.Resolve<ILifetimeScope>());
        }
    }
}
