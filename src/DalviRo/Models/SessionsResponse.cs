/*
 * Response that pairs an AfterSessionId with a list of sessions.
 */
using DalviRo.Models.Sessions;

namespace DalviRo.Models
{
    public class SessionsResponse
    {
        public int? AfterSessionId { get; set; }

        public List<SessionDto>? Sessions { get; set; }
    }
}
