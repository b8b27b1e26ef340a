/*
 * Nullable Start and End date bounds shared by every filter, plus the sessions filter.
 */
namespace DalviRo.Models
{
    public class BaseFilterDto
    {
        public DateTime? Start { get; set; }

        public DateTime? End { get; set; }
    }

    public class SessionsFilterDto : BaseFilterDto
    {
        public int? Count { get; set; }

        public int? AfterSessionId { get; set; }
    }
}
