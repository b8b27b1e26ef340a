using DalviRo.Filters;
using AutoMapper;
using ExternalApiInterface;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Extensions;

namespace DalviRo.Controllers;

/// <summary>
/// Controller for retrieving client type information, such as Unmanaged installation, 
/// and Client with full capabilities.
/// </summary>
[ApiController]
[Route("[controller]")]
[AuthorizeApiKey]
public class ClientController : BaseApiController<ClientController>
{
	/// <summary>
	/// Constructor of ClientController where initial instance are set.
	/// </summary>
	/// <param name="logger">Logger of ClientController.</param>
	/// <param name="configuration">Configuration with key/value props of ClientController.</param>
	/// <param name="dataProtectionProvider">Provider for decoding encoded processed by dataprotection.</param>
	/// <param name="externalApiProvider">Provider for API actions.</param>
	/// <param name="mapper">Mapper instance.</param>
	public ClientController(
			ILogger<ClientController> logger,
			IConfiguration configuration,
			IDataProtectionProvider dataProtectionProvider,
			IExternalApiProvider externalApiProvider,
			IMapper mapper) : base(logger, configuration, dataProtectionProvider, externalApiProvider, mapper) { }

	/// <summary>
	/// Method that retrieves all possible client types.
	/// </summary>
	/// <param name="cancellationToken">Cancellation token</param>
	/// <returns>IActionResult with client type classifications.</returns>
	[HttpGet]
	[Cancellation]
	[Produces("application/json")]
	[ProducesResponseType(typeof(IList<Tuple<string, string>>), StatusCodes.Status200OK)]
	public async Task<IActionResult> GetAll(CancellationToken cancellationToken)
	{
		// No filter or paging applies; the list is returned as the server sends it, and the
		// controller-level API key check covers this action.
		var result = await _externalApiProvider.GetClientsAsync();
		return new OkObjectResult(result);
	}
}
