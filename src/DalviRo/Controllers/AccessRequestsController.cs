using DalviRo.Filters;
using DalviRo.Models;
using DalviRo.Models.AccessRequests;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Extensions;

namespace DalviRo.Controllers;

/// <summary>
/// Controller for retrieving endpoint access request information, such as detailed session 
/// information (agent name, session start/end time, username, domain).
/// </summary>
[ApiController]
[Route("[controller]")]
public class AccessRequestsController : BaseApiController<AccessRequestsController>
{
	/// <summary>
	/// Constructor of AccessRequestsController where initial instance are set.
	/// </summary>
	/// <param name="logger">Logger of AccessRequestsController.</param>
	/// <param name="configuration">Configuration with key/value props of AccessRequestsController.</param>
	/// <param name="dataProtectionProvider">Provider for decoding encoded processed by dataprotection.</param>
	/// <param name="externalApiProvider">Provider for API actions.</param>
	/// <param name="mapper">Mapper instance.</param>
	public AccessRequestsController(
			ILogger<AccessRequestsController> logger,
			IConfiguration configuration,
			IDataProtectionProvider dataProtectionProvider,
			ExternalApiInterface.IExternalApiProvider externalApiProvider,
			AutoMapper.IMapper mapper) : base(logger, configuration, dataProtectionProvider, externalApiProvider, mapper) { }

	/// <summary>
	/// Method that retrieves all endpoint access requests.
	/// </summary>
	/// <param name="filter">Filter used to filter results.</param>
	/// <param name="cancellationToken">Cancellation token.</param>
	/// <returns>IActionResult with query result.</returns>
	[HttpGet("GetEndpointAccessRequests")]
	[Cancellation] 
	[AuthorizeApiKey]
	[Produces("application/json")]
	[ProducesResponseType(typeof(EndpointAccessRequestsResponse), StatusCodes.Status200OK)]
	[ProducesResponseType(StatusCodes.Status400BadRequest)]
	public async Task<IActionResult> GetEndpointAccessRequests([FromQuery] EndpointAccessRequestsFilterDto? filter, CancellationToken cancellationToken)
	{
		//filter can be null : create blank filter if null
		filter ??= new EndpointAccessRequestsFilterDto();

		// A missing Count means no limit is checked here, so the server's own default applies.
		if(filter.Count != null)
		{
			// The cap is inclusive: a Count of exactly 1000 is accepted and 1001 returns 400
			// before the server is called.
			if(filter.Count > 1000)
				return StatusCode(StatusCodes.Status400BadRequest, "Limit exceeded");
		}

		// map to external api filter
		var query = _mapper.Map<ExternalApiInterface.QueryObjectDto>(filter);

		// call external api to get results
		var results = await _externalApiProvider.GetEndpointAccessRequestsAsync(query);

		// map to response model and return with OK
		var response = _mapper.Map<EndpointAccessRequestsResponse>(results);

		// This call is not wrapped in the retry policy, so an expired ticket surfaces as a fault
		// and is handled by the error controller rather than being renewed and retried here.
		return new OkObjectResult(response);
	}
}
