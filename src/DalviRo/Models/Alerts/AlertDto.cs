/*
 * Models for alerts: one alert row, the response with an AfterActivityId and the list, and a
 * filter that adds AlertCount and AfterActivityId to the shared date range.
 */
namespace DalviRo.Models.Alerts
{
    public class AlertDto
    {
        public int AlertId { get; set; }

        public long ActivityId { get; set; }

        public DateTime Date { get; set; }

        public string? AlertName { get; set; }

        public string? AlertDescription { get; set; }

        public string? UserName { get; set; }

        public string? ClientName { get; set; }

        public string? What { get; set; }

        public string? PlayerLink { get; set; }
    }

    public class AlertResponse
    {
        public long? AfterActivityId { get; set; }

        public List<AlertDto>? Alerts { get; set; }
    }

    public class AlertsFilterDto : BaseFilterDto
    {
        public int? AlertCount { get; set; }

        public long? AfterActivityId { get; set; }
    }
}
