/*
 * Before the action runs, each CancellationToken argument gets a cancellation key from the
 * external provider, created for the request path. The key is stored in HttpContext.Items under
 * the token header name, so CancellationContextBehavior attaches it to every outgoing call the
 * action makes. When the token fires, a cancel call for that key and path is sent to the provider.
 */
using DalviRo.Generated;
using ExternalApiInterface;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Threading;
using System.Threading.Tasks;

namespace DalviRo.Filters
{
    public class CancellationAsyncFilter : IAsyncActionFilter
    {
        private readonly IExternalApiProvider _externalApiProvider;

        public CancellationAsyncFilter(IExternalApiProvider externalApiProvider)
        {
            _externalApiProvider = externalApiProvider;
        }

        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            foreach (var argument in context.ActionArguments.Values)
            {
                if (argument is CancellationToken cancellationToken)
                {
                    var cancellationTokenKey = await _externalApiProvider.CreateCancellationTokenAsync(context.HttpContext.Request.Path.ToString());
                    // This must happen before next() runs, because the action's outgoing calls
                    // read the key from Items.
                    context.HttpContext.Items[ServiceHeaderNames.HeaderTokenName] = cancellationTokenKey;
                    cancellationToken.Register(async () =>
                    {
                        // the caller is gone: a cancel call that fails has no one to answer
                        try
                        {
                            await _externalApiProvider.CancelRequestAsync(cancellationTokenKey, context.HttpContext.Request.Path.ToString());
                        }
                        catch (Exception)
                        {
                        }
                    });
                }
            }

            // The action always runs, even when it takes no CancellationToken and no key was
            // created.
            await next();
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class CancellationAttribute: TypeFilterAttribute
    {
        public CancellationAttribute() : base(typeof(CancellationAsyncFilter))
        {

        }
    }
}
