/*
 * A statistics entry: a session, a time of day and named durations.
 */
namespace DalviRo.Models.Statistics
{
    public class StatisticsDataStructDto
    {
        public string? Key { get; set;}

        public TimeSpan Duration { get; set;}
    }

    public class StatisticsDto
    {
        public int SessionId { get; set;}

        public DateTime TimeOfDay { get; set;}

        public List<StatisticsDataStructDto>? Data { get; set;}
    }
}
