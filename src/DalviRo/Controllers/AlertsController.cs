using DalviRo.Filters;
using DalviRo.Models;
using DalviRo.Models.Alerts;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Extensions;

namespace DalviRo.Controllers;

/// <summary>
/// Controller for retrieving alert information, such as raised time, 
/// and additional information about alert.
/// </summary>
[ApiController]
[Route("[controller]")]
public class AlertsController : BaseApiController<AlertsController>
{
	/// <summary>
	/// Constructor of AlertsController where initial instance are set.
	/// </summary>
	/// <param name="logger">Logger of AlertsController.</param>
	/// <param name="configuration">Configuration with key/value props of AlertsController.</param>
	/// <param name="dataProtectionProvider">Provider for decoding encoded processed by dataprotection.</param>
	/// <param name="externalApiProvider">Provider for API actions.</param>
	/// <param name="mapper">Mapper instance.</param>
	public AlertsController(
			ILogger<AlertsController> logger,
			IConfiguration configuration,
			IDataProtectionProvider dataProtectionProvider,
			ExternalApiInterface.IExternalApiProvider externalApiProvider,
			AutoMapper.IMapper mapper) : base(logger, configuration, dataProtectionProvider, externalApiProvider, mapper) { }

	/// <summary>
	/// Method that retrieves all alerts.
	/// </summary>
	/// <param name="filter">Filter used to filter results.</param>
	/// <param name="cancellationToken">Cancellation Token</param>
	/// <returns>Action result with paging and results.</returns>
	[HttpGet]
	[Cancellation]
	[AuthorizeApiKey]
	[Produces("application/json")]
	[ProducesResponseType(typeof(AlertResponse), StatusCodes.Status200OK)]
	[ProducesResponseType(StatusCodes.Status400BadRequest)]
	public async Task<IActionResult> Index([FromQuery] AlertsFilterDto? filter, CancellationToken cancellationToken)
	{
		//filter can be null : create blank filter if null
		filter ??= new AlertsFilterDto();

		// A missing AlertCount skips the limit check entirely.
		if(filter.AlertCount != null)
		{
			// An AlertCount of 1000 passes; 1001 and above return 400 without contacting the
			// server.
			if(filter.AlertCount > 1000)
				return StatusCode(StatusCodes.Status400BadRequest, "Limit exceeded");
		}

		// map to external api filter
		var query = _mapper.Map<ExternalApiInterface.QueryObjectDto>(filter);

		// call external api to get results
		var results = await _externalApiProvider.GetAlertsAsync(query);

		// map to response model and return with OK
		var response = _mapper.Map<AlertResponse>(results);

		// A server fault here is not retried; it reaches the error controller through the
		// exception handler.
		return new OkObjectResult(response);
    }
}
