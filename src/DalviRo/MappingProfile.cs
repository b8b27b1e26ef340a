/*
 * Configures AutoMapper so that each controller's filter DTO becomes the one QueryObjectDto the
 * external API takes. It also turns each external API result into the back end's response model.
 * The filter maps share the date members through IncludeBase, and each then names its own count
 * and paging cursor. The result maps rely on members with matching names.
 */
using AutoMapper;
using DalviRo.Models;
using DalviRo.Models.AccessRequests;
using DalviRo.Models.Alerts;
using DalviRo.Models.Sessions;
using DalviRo.Models.Statistics;
using ExternalApiInterface;

namespace DalviRo;

/// <summary>
/// Maps the filters onto the external api query and its results onto the response models.
/// A missing count maps to a page size of 0, which leaves the page size to the server.
/// </summary>
public class MappingProfile : Profile
{
	public MappingProfile()
	{
		// Start and End become StartDate and EndDate. The filter maps below inherit this only
		// through IncludeBase, so a new filter map needs IncludeBase to keep its dates.
		CreateMap<BaseFilterDto, QueryObjectDto>()
			.ForMember(query => query.StartDate, options => options.MapFrom(filter => filter.Start))
			.ForMember(query => query.EndDate, options => options.MapFrom(filter => filter.End));
		CreateMap<EndpointAccessRequestsFilterDto, QueryObjectDto>()
			.IncludeBase<BaseFilterDto, QueryObjectDto>()
			.ForMember(query => query.PageSize, options => options.MapFrom(filter => filter.Count))
			.ForMember(query => query.After, options => options.MapFrom(filter => filter.AfterId));
		CreateMap<AlertsFilterDto, QueryObjectDto>()
			.IncludeBase<BaseFilterDto, QueryObjectDto>()
			.ForMember(query => query.PageSize, options => options.MapFrom(filter => filter.AlertCount))
			.ForMember(query => query.After, options => options.MapFrom(filter => filter.AfterActivityId));
		CreateMap<SessionsFilterDto, QueryObjectDto>()
			.IncludeBase<BaseFilterDto, QueryObjectDto>()
			.ForMember(query => query.PageSize, options => options.MapFrom(filter => filter.Count))
			.ForMember(query => query.After, options => options.MapFrom(filter => filter.AfterSessionId));
		// No cursor is mapped here. This operation pages by page index and page size instead of by
		// an After id.
		CreateMap<SessionProductivityFilterDto, QueryObjectDto>()
			.IncludeBase<BaseFilterDto, QueryObjectDto>()
			.ForMember(query => query.PageSize, options => options.MapFrom(filter => filter.SessionCount));

		// The result maps configure no members, so AutoMapper pairs members by name. The nested
		// DTO maps let the lists inside the results map as well. The same type names exist in both
		// namespaces, hence the full names.
		CreateMap<ExternalApiInterface.AccessRequests.EndpointAccessRequestsResultDto, EndpointAccessRequestsResponse>();
		CreateMap<ExternalApiInterface.AccessRequests.EndpointAccessRequestDto, Models.AccessRequests.EndpointAccessRequestDto>();
		CreateMap<AlertResultDto, AlertResponse>();
		CreateMap<ExternalApiInterface.AlertDto, Models.Alerts.AlertDto>();
		CreateMap<SessionResultDto, SessionsResponse>();
		CreateMap<ExternalApiInterface.SessionDto, Models.Sessions.SessionDto>();
		CreateMap<SessionProductivityResultDto, SessionsProductivityResponse>();
		CreateMap<ExternalApiInterface.SessionProductivityDto, Models.Sessions.SessionProductivityDto>();
		CreateMap<StatisticsResultDto, StatisticsDto>();
		CreateMap<StatisticsDataStructResultDto, StatisticsDataStructDto>();
		// User productivity is returned as a plain list of these items, with no result wrapper.
		CreateMap<ExternalApiInterface.UserProductivityDto, Models.Users.UserProductivityDto>();
	}
}
