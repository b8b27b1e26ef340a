using DalviRo.Filters;
using AutoMapper;
using ExternalApiInterface;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Polly;
using Polly.Retry;
using Shared.Module;
using System.Security.Claims;

namespace DalviRo.Controllers;

/// <summary>
/// Base controller for API
/// </summary>
/// <typeparam name="TController">Type of controller that is calling this method.</typeparam>
public class BaseApiController<TController> : ControllerBase
{
	/// <summary>
	/// Retry policy for fault exceptions from WCF service.
	/// </summary>
	private protected readonly AsyncRetryPolicy _retryPolicy;

	/// <summary>
	/// Logger.
	/// </summary>
	private protected readonly ILogger<TController> _logger;

	/// <summary>
	/// Configuration to load/set specific config.
	/// </summary>
	private protected readonly IConfiguration _configuration;

	/// <summary>
	/// Instance of data protection provider. Used to encrypt/decrypt data.
	/// </summary>
	private protected readonly IDataProtectionProvider _dataProtectionProvider;

	/// <summary>
	/// Instance of ExternalApiProvider. Used to call ExternalApi actions.
	/// </summary>
	private protected readonly IExternalApiProvider _externalApiProvider;

	/// <summary>
	/// Mapper instance. Used to map dto entities to model entities.
	/// </summary>
	private protected readonly IMapper _mapper;

	/// <summary>
	/// Base controller constructor.
	/// </summary>
	/// <param name="logger">Logger instance for dependency injection.</param>
	/// <param name="configuration">Configuration instance for dependency injection.</param>
	/// <param name="dataProtectionProvider">Data protection provider instance for dependency injection.</param>
	/// <param name="externalApiProvider">External API provider instance for dependency injection.</param>
	/// <param name="mapper">Mapper instance for dependency injection.</param>
	private protected BaseApiController(ILogger<TController> logger,
																	 IConfiguration configuration,
																	 IDataProtectionProvider dataProtectionProvider,
																	 IExternalApiProvider externalApiProvider, 
																	 IMapper mapper)
	{
		// Fields are set before the retry policy is built because the retry callback reads them
		// through OnFaultExceptionAsync.
		_logger = logger;
		_configuration = configuration;
		_dataProtectionProvider = dataProtectionProvider;
		_externalApiProvider = externalApiProvider;
		_mapper = mapper;

		// retry exactly 1 time

		_retryPolicy = Policy
			.Handle<System.ServiceModel.FaultException<GenericFault>>()
			.RetryAsync(1, async (ex, retryCount) =>
			{
				// The IActionResult returned here is discarded; the callback only serves to renew
				// the ticket before the single retry, and any other fault is logged and the retry
				// still runs.
				await OnFaultExceptionAsync(ex);
			});
	}

	/// <summary>
	/// Method where we handle specific errors.
	/// </summary>
	/// <param name="exception">Exception that was thrown.</param>
	/// <returns>IAction result of error handling.</returns>
	private protected async Task<IActionResult> OnFaultExceptionAsync(Exception exception)
	{
		// we can get FaultExceptions from server
		var ex = (System.ServiceModel.FaultException<GenericFault>)exception;

		// if unauthorized (if ticket expired), refresh Ticket
		if (ex.Detail.Status == GenericFaultStatus.Unauthorized || ex.Detail.Status == GenericFaultStatus.Expired)
		{
			// refresh ticket, if result isn't null something went wrong, return result
			if ((await RefreshServerTicketAsync()) is IActionResult refreshTokenResult)
				return refreshTokenResult;
		}
		else	// log error and return status code 500 (other errors)
		{
			// Only faults other than Unauthorized or Expired reach this branch; those are never
			// treated as a ticket problem.
			_logger.LogError(ex.Message, ex);
			return StatusCode(StatusCodes.Status500InternalServerError);
		}

		// default result - 403 forbidden
		return StatusCode(StatusCodes.Status403Forbidden);
	}

	/// <summary>
	/// Method that call external api to get new ticket for server.
	/// </summary>
	/// <returns>IActionResult from refreshing ticket for server.</returns>
	private protected async Task<IActionResult?> RefreshServerTicketAsync()
	{
		// recreate data protector
		var protector = _dataProtectionProvider.CreateProtector("AppSettings");
		// Only endpoint-not-found and GenericFault exceptions are turned into status codes;
		// anything else propagates to the caller.
		try
		{
			// compare master thumbprint
			var masterThumbprint = _configuration["Sellenix:MasterThumbprint"];
			// The server's thumbprint must equal the configured master thumbprint before
			// credentials are sent, so a mismatch stops the login with 401.
			var thumbprintResult = await _externalApiProvider.GetThumbprintAsync();

			// A missing configured thumbprint fails this comparison unless the server also returns
			// null.
			if (masterThumbprint != thumbprintResult)
				return StatusCode(StatusCodes.Status401Unauthorized);

			// get ticket from external api
			var result = await _externalApiProvider.AuthenticateAsync(new LoginRequestDto
			{
				Ip = HttpContext.Connection.RemoteIpAddress?.ToString(),
				Username = _configuration["Sellenix:Username"],
				Password = protector.Unprotect(_configuration["Sellenix:Password"])
			});

			// if ticket is empty, authentication failed
			if (string.IsNullOrEmpty(result.Ticket))
				return StatusCode(StatusCodes.Status401Unauthorized);

			// The ticket is placed in the Sid claim of a new principal typed "InstallKey",
			// replacing the current request's user.
			var tokenClaim = new Claim(ClaimTypes.Sid, result.Ticket);
			var installKeyPrincipal = new ClaimsPrincipal(new ClaimsIdentity(new List<Claim> { tokenClaim }, AuthorizeInstallKeyAsyncFilter.InstallKeyHeaderName));
			HttpContext.User = installKeyPrincipal;

			// set and store
			_configuration["Sellenix:ServerTicket"] = protector.Protect(result.Ticket);
		}
		catch (System.ServiceModel.EndpointNotFoundException ex)
		{
			_logger.LogError(ex.Message, ex);
			return StatusCode(StatusCodes.Status503ServiceUnavailable);
		}
		catch (System.ServiceModel.FaultException<GenericFault> ex)
		{
			_logger.LogError(ex.Message, ex);
			return StatusCode(StatusCodes.Status500InternalServerError);
		}

		// Null signals success; callers treat any non-null result as the response to return.
		return null;
	}
}
