using AutoMapper;
using DalviRo.Filters;
using DalviRo.Models;
using DalviRo.Models.Sessions;
using ExternalApiInterface;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Extensions;
using Shared.Module;

namespace DalviRo.Controllers;

/// <summary>
/// Controller for retrieving session information (agent name, session start/end time, username, 
/// domain, session productivity score, total browsing time, total active time and total idle time).
/// </summary>
[ApiController]
[Route("[controller]")]
public class SessionsController : BaseApiController<SessionsController>
{
	/// <summary>
	/// Constructor of SessionsController where initial instance are set.
	/// </summary>
	/// <param name="logger">Logger of SessionsController.</param>
	/// <param name="configuration">Configuration with key/value props of SessionsController.</param>
	/// <param name="dataProtectionProvider">Provider for decoding encoded processed by dataprotection.</param>
	/// <param name="externalApiProvider">Provider for API actions.</param>
	/// <param name="mapper">Mapper instance.</param>
	public SessionsController(
			ILogger<SessionsController> logger,
			IConfiguration configuration,
			IDataProtectionProvider dataProtectionProvider,
			IExternalApiProvider externalApiProvider, 
			AutoMapper.IMapper mapper)
			: base(logger, 
				  configuration, 
				  dataProtectionProvider, 
				  externalApiProvider,
				  mapper) { }

	/// <summary>
	/// Method that retrieves session productivity.
	/// </summary>
	/// <param name="filter">Filter used to filter results.</param>
	/// <param name="cancellationToken">Cancellation token.</param>
	/// <returns>Action result with list of session productivity and total count.</returns>
	[HttpPost]
	[Cancellation]
	[AuthorizeInstallKey]
	[Produces("application/json")]
	[ProducesResponseType(typeof(SessionsProductivityResponse), StatusCodes.Status200OK)]
	[ProducesResponseType(StatusCodes.Status400BadRequest)]
	public async Task<IActionResult> Index([FromQuery] SessionProductivityFilterDto? filter, CancellationToken cancellationToken)
	{
		//filter can be null : create blank filter if null
		filter ??= new SessionProductivityFilterDto();

		// A null SessionCount compares as false, so no limit applies; 1000 is still allowed.
		if (filter.SessionCount > 1000)
			return StatusCode(StatusCodes.Status400BadRequest, "Session count exceeded");

		// map to external api filter
		var query = _mapper.Map<ExternalApiInterface.QueryObjectDto>(filter);

		// The retry policy is used here only: one GenericFault triggers a ticket refresh and a
		// second attempt, and a second fault propagates.
		var results = await _retryPolicy.ExecuteAsync(() => _externalApiProvider.GetSessionsProductivityAsync(query));

		var response = _mapper.Map<SessionsProductivityResponse>(results);
		// Sessions are mapped item by item after the outer mapping, overwriting whatever that
		// mapping set; a null Results list throws here.
		response.Sessions = results.Results!.Select(session => _mapper.Map<Models.Sessions.SessionProductivityDto>(session)).ToList();

		return new OkObjectResult(response);
	}

	/// <summary>
	/// Method that retrieves all available sessions.
	/// </summary>
	/// <param name="filter">Filter used to filter results.</param>
	/// <param name="cancellationToken">Cancellation token.</param>
	/// <returns>Action result with paging information and sessions.</returns>
	[HttpGet]
	[Cancellation]
	[AuthorizeApiKey]
	[Produces("application/json")]
	[ProducesResponseType(typeof(SessionsResponse), StatusCodes.Status200OK)]
	public async Task<IActionResult> Get([FromQuery] SessionsFilterDto? filter, CancellationToken cancellationToken)
	{
		//filter can be null : create blank filter if null
		filter ??= new SessionsFilterDto();

		// Same inclusive cap of 1000 as the other list endpoints; a null Count skips it.
		if(filter.Count != null)
		{
			if(filter.Count > 1000)
				return StatusCode(StatusCodes.Status400BadRequest, "Limit exceeded");
		}

		// map to external api filter
		var query = _mapper.Map<QueryObjectDto>(filter);

		// call external api to get results
		var results = await _externalApiProvider.GetSessionsAsync(query);
		
		// map to response model and return with OK
		var response = _mapper.Map<SessionsResponse>(results);
		
		// No retry here, unlike the productivity endpoint, so an expired ticket fails this
		// request.
		return new OkObjectResult(response);
	}
}
