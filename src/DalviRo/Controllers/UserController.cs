using DalviRo.Filters;
using DalviRo.Models;
using DalviRo.Models.Users;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Extensions;

namespace DalviRo.Controllers;

/// <summary>
/// The API key check is declared on the class, so it applies to every action, including those with
/// no attribute of their own.
/// </summary>
[ApiController]
[AuthorizeApiKey]
[Route("[controller]")]
public class UserController : BaseApiController<UserController>
{
	/// <summary>
	/// All dependencies go to the base class, which also builds the retry policy that these actions
	/// never use.
	/// </summary>
	public UserController(
			ILogger<UserController> logger,
			IConfiguration configuration,
			IDataProtectionProvider dataProtectionProvider,
			ExternalApiInterface.IExternalApiProvider externalApiProvider,
			AutoMapper.IMapper mapper) : base(logger, configuration, dataProtectionProvider, externalApiProvider, mapper) { }

	/// <summary>
	/// Returns every user from the server with no paging or count limit.
	/// </summary>
	[HttpGet]
	[Cancellation]
	[Produces("application/json")]
	[ProducesResponseType(typeof(IList<Tuple<int, string>>), StatusCodes.Status200OK)]
	public async Task<IActionResult> GetAll(CancellationToken cancellationToken)
	{
		// A server fault is not retried here and is handled by the error controller.
		var result = await _externalApiProvider.GetUsersAsync();
		return new OkObjectResult(result);
	}

	/// <summary>
	/// Method that retrieves productivity for filtered users by productivity policy.
	/// </summary>
	/// <param name="filter">Filter used to filter results.</param>
	/// <param name="cancellationToken">Cancellation token.</param>
	/// <returns>Action result with list of user productivity.</returns>
	[Cancellation]
	[HttpGet("GetProductivity")]
	[Produces("application/json")]
	[ProducesResponseType(typeof(IList<UserProductivityDto>), StatusCodes.Status200OK)]
	public async Task<IActionResult> GetProductivity([FromQuery] BaseFilterDto? filter, CancellationToken cancellationToken)
	{
		// map to external api filter
		var query = _mapper.Map<ExternalApiInterface.QueryObjectDto>(filter);

		// call external api to get results
		var results = await _externalApiProvider.GetUserProductivityAsync(query);

		// map to response model and return with OK
		var response = _mapper.Map<List<UserProductivityDto>>(results);

		// There is no limit check on the filter, and a null filter is passed to the mapper
		// unchanged.
		return new OkObjectResult(response);
	}
}
