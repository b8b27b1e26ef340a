using DalviRo.Filters;
using DalviRo.Models;
using DalviRo.Models.Statistics;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Extensions;

namespace DalviRo.Controllers;

/// <summary>
/// Controller for retrieving specific statistical information.
/// </summary>
[ApiController]
[AuthorizeApiKey]
[Route("[controller]")]
public class StatisticsController : BaseApiController<StatisticsController>
{
	/// <summary>
	/// Constructor of StatisticsController where initial instance are set.
	/// </summary>
	/// <param name="logger">Logger of StatisticsController.</param>
	/// <param name="configuration">Configuration with key/value props of StatisticsController.</param>
	/// <param name="dataProtectionProvider">Provider for decoding encoded processed by dataprotection.</param>
	/// <param name="externalApiProvider">Provider for API actions.</param>
	/// <param name="mapper">Mapper instance.</param>
	public StatisticsController(
			ILogger<StatisticsController> logger,
			IConfiguration configuration,
			IDataProtectionProvider dataProtectionProvider,
			ExternalApiInterface.IExternalApiProvider externalApiProvider,
			AutoMapper.IMapper mapper) : base(logger, configuration, dataProtectionProvider, externalApiProvider, mapper) { }

	/// <summary>
	/// Method that retrieves statistics on sessions that were spent in Applications.
	/// </summary>
	/// <param name="filter">Filter used to filter results.</param>
	/// <param name="cancellationToken">Cancellation token.</param>
	/// <returns>Action result with paging with collection of statistics.</returns>
	[Cancellation]
	[HttpGet("GetApp")]
	[Produces("application/json")]
	[ProducesResponseType(typeof(IList<StatisticsDto>), StatusCodes.Status200OK)]
	public async Task<IActionResult> GetApp([FromQuery] BaseFilterDto? filter, CancellationToken cancellationToken)
	{
		// map to external api filter
		var query = _mapper.Map<ExternalApiInterface.QueryObjectDto>(filter);

		// call external api to get results
		var results = await _externalApiProvider.GetAppStatisticsAsync(query);

		// map to response model and return with OK
		var response = _mapper.Map<List<StatisticsDto>>(results);

		// The filter may be null and is passed to the mapper as is; no page-size limit is enforced
		// for statistics.
		return new OkObjectResult(response);
	}

	/// <summary>
	/// Method that retrieves statistics on sessions that were spent on Urls.
	/// </summary>
	/// <param name="filter">Filter used to filter results.</param>
	/// <param name="cancellationToken">Cancellation token.</param>
	/// <returns>Action result with paging with collection of statistics.</returns>
	[Cancellation]
	[HttpGet("GetUrl")]
	[Produces("application/json")]
	[ProducesResponseType(typeof(IList<StatisticsDto>), StatusCodes.Status200OK)]
	public async Task<IActionResult> GetUrl([FromQuery] BaseFilterDto? filter, CancellationToken cancellationToken)
	{
		// map to external api filter
		var query = _mapper.Map<ExternalApiInterface.QueryObjectDto>(filter);

		// call external api to get results
		var results = await _externalApiProvider.GetUrlStatisticsAsync(query);

		// map to response model and return with OK
		var response = _mapper.Map<List<StatisticsDto>>(results);

		// As with GetApp, there is no limit check, and a missing filter goes straight to the
		// mapper.
		return new OkObjectResult(response);
	}
}
