/*
 * Guards actions with an InstallKey request header. The filter compares the header with the
 * Sellenix:InstallKey setting and answers 401 when the header is missing, blank or different. On a
 * match the request passes. If a Sellenix:ServerTicket setting is stored, the filter also replaces
 * the request's user with a principal whose only claim is that ticket, unprotected. The attribute
 * applies the filter through TypeFilterAttribute, so the logger, data protection provider and
 * configuration come from the services.
 */
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Security.Claims;

namespace DalviRo.Filters {
    public class AuthorizeInstallKeyAsyncFilter : IAsyncAuthorizationFilter {
        public const string InstallKeyHeaderName = "InstallKey";
        readonly IConfiguration _configuration;

        readonly ILogger<AuthorizeInstallKeyAsyncFilter> _logger;

        readonly IDataProtectionProvider _dataProtectionProvider;

        public AuthorizeInstallKeyAsyncFilter(ILogger<AuthorizeInstallKeyAsyncFilter> logger, IDataProtectionProvider dataProtectionProvider, IConfiguration configuration) {
            _logger = logger;
            _dataProtectionProvider = dataProtectionProvider;
            _configuration = configuration;
        }

        public Task OnAuthorizationAsync(AuthorizationFilterContext context) {
            var installKeyPresenting = context.HttpContext.Request.Headers.TryGetValue(InstallKeyHeaderName, out var installKeyValue);

            if (installKeyPresenting) {
                _logger.LogDebug("Found the header {InstallKeyHeader}. Starting install key validation", InstallKeyHeaderName);
                // The blank check comes first, so a missing setting never matches a blank header.
                // A header sent with several values is a StringValues that does not equal the
                // single setting string.
                if (!string.IsNullOrWhiteSpace(installKeyValue) && installKeyValue == _configuration["Sellenix:InstallKey"]) {
                    // the server ticket stored by the last refresh goes to the server with the calls
                    var serverTicket = _configuration["Sellenix:ServerTicket"];
                    if (!string.IsNullOrEmpty(serverTicket)) {
                        // The stored ticket must have been protected with the "AppSettings"
                        // purpose of this application. Otherwise Unprotect throws, and nothing
                        // here catches it.
                        var ticketClaim = new Claim(ClaimTypes.Sid, _dataProtectionProvider.CreateProtector("AppSettings").Unprotect(serverTicket));
                        // Giving the identity an authentication type makes it count as
                        // authenticated. The ticket travels as the Sid claim.
                        context.HttpContext.User = new ClaimsPrincipal(new ClaimsIdentity(new List<Claim> { ticketClaim }, InstallKeyHeaderName));
                    }
                    // Without a stored ticket the request still passes, and the default user stays
                    // in place.
                    return Task.CompletedTask;
                }
                _logger.LogWarning("Install key wasn't authorized");
            }
            else {
                _logger.LogWarning("No InstallKey header found.");
            }

            // Setting Result ends the pipeline here, so the action never runs.
            context.Result = new UnauthorizedResult();
            return Task.CompletedTask;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class AuthorizeInstallKeyAttribute : TypeFilterAttribute {
        public AuthorizeInstallKeyAttribute() : base(typeof(AuthorizeInstallKeyAsyncFilter)) { }
    }
}
