using ExternalApiInterface;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc;

namespace DalviRo.Controllers;

/// <summary>
/// Controller where general API exceptions are handled.
/// 
/// References:
/// https://learn.microsoft.com/en-us/aspnet/core/fundamentals/error-handling?view=aspnetcore-6.0#create-a-templates-in-user-defined-error-handling-in-the-exception-handler-middleware
/// </summary>
[ApiController]
[Route("[controller]")]
public class ErrorController : BaseApiController<ErrorController>
{
	/// <summary>
	/// Constructor of ErrorController where initial instance are set.
	/// </summary>
	/// <param name="logger">Logger of ErrorController.</param>
	/// <param name="configuration">Configuration with key/value props of ErrorController.</param>
	/// <param name="dataProtectionProvider">Provider for decoding encoded processed by dataprotection.</param>
	/// <param name="externalApiProvider">Provider for API actions.</param>
	/// <param name="mapper">Instance of mapper.</param>
	public ErrorController(ILogger<ErrorController> logger,
												 IConfiguration configuration,
												 IDataProtectionProvider dataProtectionProvider,
												 IExternalApiProvider externalApiProvider,
												 AutoMapper.IMapper mapper) : base(logger, 
																													 configuration, 
																													 dataProtectionProvider,
																													 externalApiProvider,
																													 mapper) { }

	/// <summary>
	/// Method that handles thrown exceptions.
	/// </summary>
	/// <returns>IActionResult for specific thrown exception type.</returns>
	[ApiExplorerSettings(IgnoreApi = true)]
	public async Task<IActionResult> Index()
	{
		// The null-forgiving operator assumes this action is reached only through the exception
		// handler middleware, which sets this feature.
		var exceptionHandler = HttpContext.Features.Get<Microsoft.AspNetCore.Diagnostics.IExceptionHandlerFeature>()!;

		// endpoint not found
		if (exceptionHandler.Error is System.ServiceModel.EndpointNotFoundException)
		{
			// Endpoint-not-found is checked first so an unreachable server maps to 503 before any
			// fault handling runs.
			_logger.LogError(exceptionHandler.Error.Message, exceptionHandler.Error);

			return StatusCode(StatusCodes.Status503ServiceUnavailable);
		}
		// faultexception unauthorized : if unauthorized (why would generic fault be thrown)
		else if ((exceptionHandler.Error is System.ServiceModel.FaultException) && (exceptionHandler.Error.Message == "Unauthorized"))
		{
			// The plain fault check matches on the message text "Unauthorized" exactly; a
			// differently worded message falls through to the later branches.
			_logger.LogError(exceptionHandler.Error.Message, exceptionHandler.Error);

			// This branch also catches FaultException<GenericFault> whose message is
			// "Unauthorized", since that type derives from FaultException, so no ticket refresh is
			// attempted for it.
			return StatusCode(StatusCodes.Status401Unauthorized);
		}
		// faultexception with GenericFault (resolvable)
		else if (exceptionHandler.Error is System.ServiceModel.FaultException<Shared.Module.GenericFault>)
		{
			// do error handling for exceptions with faultexceptions
			if ((await OnFaultExceptionAsync(exceptionHandler.Error)) is IActionResult faultResult)
				return faultResult;
		}

		// Reached for unrecognised exceptions, and only then, because OnFaultExceptionAsync always
		// returns a result.
		return Problem();
	}
}
