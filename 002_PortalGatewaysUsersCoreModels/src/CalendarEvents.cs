namespace Portal.Gateways.Users.Core.Models
{
    /// <summary>
    /// One entry of an employee's calendar, as the gateway's Register/GetEvents returns it.
    /// </summary>
    public class CalendarEvents
    {
    }
}
