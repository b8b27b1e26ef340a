using AutoMapper;
using DalviRo.Filters;
using ExternalApiInterface;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;
using DalviRo.Models.AccessRequests;

namespace DalviRo.Controllers;

[ApiController]
[Route( "[controller]" )]
public class AccessRequestsController: BaseApiController<AccessRequestsController> {
    public AccessRequestsController( ILogger<AccessRequestsController> logger, IConfiguration configuration, IDataProtectionProvider dataProtectionProvider,
        IExternalApiProvider externalApiProvider, IMapper mapper ): base( logger, configuration, dataProtectionProvider, externalApiProvider, mapper ) { }

    [HttpGet( "GetEndpointAccessRequests" )]
    [Cancellation]
    [AuthorizeApiKey]
    [Produces( "application/json" )]
    [ProducesResponseType( typeof( EndpointAccessRequestsResponse ), 200 )]
    [ProducesResponseType( 400 )]
    public async Task<IActionResult> GetEndpointAccessRequests( [FromQuery] EndpointAccessRequestsFilterDto filter, CancellationToken cancellationToken ) {
        filter ??= new EndpointAccessRequestsFilterDto();

        if( filter.Count != null ) {
            if( filter.Count.Value > 1000 ) return StatusCode( 400, "Limit exceeded" );
        }


        var queryObject = _mapper.Map<QueryObjectDto>( filter );
        var result = await _externalApiProvider.GetEndpointAccessRequestsAsync( queryObject );
        var response = _mapper.Map<EndpointAccessRequestsResponse>( result );
        return new OkObjectResult( response );
    }
}
