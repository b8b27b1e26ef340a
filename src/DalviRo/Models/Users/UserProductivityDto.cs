/*
 * One user's productivity figure for a date, in minutes.
 */
namespace DalviRo.Models.Users;

public class UserProductivityDto {
    public DateTimeOffset Date { get; set; }
    public int TimeOfDay { get; set; }
    public double TotalMinutes { get; set; }
    public string UserName { get; set; }
}
