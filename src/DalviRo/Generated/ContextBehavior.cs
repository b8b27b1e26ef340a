/*
 * Sends the Sid claim of the current user, the ticket set by AuthorizeApiKeyAsyncFilter, as the
 * ContextHeader on each outgoing call.
 */
using Autofac;
using Microsoft.AspNetCore.Http;
using System.Linq;
using System.Security.Claims;

namespace DalviRo.Generated
{
    class ContextBehavior : ClientContextProviderBehavior
    {
        private readonly ILifetimeScope _scope;

        public ContextBehavior(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public override string FieldHeaderName => ServiceHeaderNames.HeaderName;

        protected override string GenerateValue()
        {
            using var scope = _scope.BeginLifetimeScope();

            var httpContextAccessor = scope.Resolve<IHttpContextAccessor>();
            var claim = httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == ClaimTypes.Sid);

            // With no Sid claim this returns null, so no header is added.
            return claim?.Value;
        }
    }
}
