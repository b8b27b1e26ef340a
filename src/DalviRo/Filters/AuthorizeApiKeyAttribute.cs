/*
 * Checks the ApiKey request header before an action runs and either sets the request user or ends
 * the request with 401. The key, a configured service value and the caller's IP are sent to the
 * external provider. A non-empty ticket in the reply becomes a Sid claim on the new principal.
 * ContextBehavior later copies that claim into a header on every outgoing service call. Actions
 * opt in through the attribute, and the filter's constructor arguments come from dependency
 * injection.
 */
using ExternalApiInterface;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using System.Security.Claims;

namespace DalviRo.Filters {
    public class AuthorizeApiKeyAsyncFilter : IAsyncAuthorizationFilter {
        public const string ApiKeyHeaderName = "ApiKey";
        readonly IConfiguration _configuration;

        readonly ILogger<AuthorizeApiKeyAsyncFilter> _logger;

        readonly IExternalApiProvider _externalApiProvider;

        public AuthorizeApiKeyAsyncFilter(ILogger<AuthorizeApiKeyAsyncFilter> logger, IExternalApiProvider externalApiProvider, IConfiguration configuration) {
            _logger = logger;
            _externalApiProvider = externalApiProvider;
            _configuration = configuration;
        }

        public async Task OnAuthorizationAsync(AuthorizationFilterContext context) {
            var apiKeyPresenting = context.HttpContext.Request.Headers.TryGetValue(ApiKeyHeaderName, out var apiKeyValue);

            if (apiKeyPresenting) {
                _logger.LogDebug("Found the header {ApiKeyHeader}. Starting API Key validation", ApiKeyHeaderName);
                // The StringValues is tested as one string, so a header that holds only whitespace
                // is rejected and falls through to 401.
                if (apiKeyValue.Count > 0 && !string.IsNullOrWhiteSpace(apiKeyValue)) {
                    var apiLoginResult = await _externalApiProvider.AuthenticateByApiKeyAsync(
                        new ApiKeyLoginRequestDto() {
                           ServiceRegistrationToken = _configuration["Sellenix:UserName"],
                            ApiKey = apiKeyValue,
                            Ip = context.HttpContext.Connection.RemoteIpAddress?.ToString()
                        });
                    // An empty or missing ticket is treated as a failed login and leaves the
                    // method through the 401 at the end.
                    if (!string.IsNullOrEmpty(apiLoginResult.Ticket))
                    {
                        _logger.LogDebug("The User successfully logged in with Api key");
                        var apiClaim = new Claim(ApiKeyHeaderName, apiKeyValue);
                        // The ticket is stored as the Sid claim because ContextBehavior reads
                        // exactly that claim type when it stamps outgoing calls.
                        var ticketClaim = new Claim(ClaimTypes.Sid, apiLoginResult.Ticket);
                        // Giving the identity an authentication type makes it count as
                        // authenticated.
                        var principal = new ClaimsPrincipal(new ClaimsIdentity(new List<Claim>() { apiClaim, ticketClaim }, ApiKeyHeaderName));
                        context.HttpContext.User = principal;
                        // Returning without setting context.Result lets the pipeline go on to the
                        // action.
                        return;
                    }
                    _logger.LogWarning("Api key wasn't authrized");

                }
                else {
                    _logger.LogWarning("{HeaderName} header found, but api key was null or empty", ApiKeyHeaderName);
                }


            }
            else {
                _logger.LogWarning("No ApiKey header found.");
            }

            // Every failure branch ends here, so any missing, blank or rejected key ends the
            // request with 401.
            context.Result = new UnauthorizedResult();

        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class AuthorizeApiKeyAttribute : TypeFilterAttribute {
        /// <summary>
        /// TypeFilterAttribute builds the filter for each use and resolves its constructor
        /// arguments from the service container.
        /// </summary>
        public AuthorizeApiKeyAttribute() : base(typeof(AuthorizeApiKeyAsyncFilter)) { }
    }
}
