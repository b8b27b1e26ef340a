/*
 * Fills the TokenHeader on outgoing calls with the cancellation key that CancellationAsyncFilter
 * stored for the current request.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Autofac;
using Microsoft.AspNetCore.Http;

namespace DalviRo.Generated
{
    class CancellationContextBehavior: ClientContextProviderBehavior
    {
        private readonly ILifetimeScope _scope;

        public CancellationContextBehavior(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public override string FieldHeaderName => ServiceHeaderNames.HeaderTokenName;

        protected override string GenerateValue()
        {
            using var scope = _scope.BeginLifetimeScope();

            var httpContextAccessor = scope.Resolve<IHttpContextAccessor>();
            if (httpContextAccessor.HttpContext.Items.TryGetValue(ServiceHeaderNames.HeaderTokenName, out var token))
                return token.ToString();

            // Actions without the filter get an empty string, which still adds the header, because
            // the inspector skips only null values.
            return string.Empty;
        }
    }
}
