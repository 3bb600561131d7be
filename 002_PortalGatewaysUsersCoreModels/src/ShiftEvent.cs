namespace Portal.Gateways.Users.Core.Models
{
    /// <summary>
    /// Calendar entry for one shift of the shift page.
    /// </summary>
    public class ShiftEvent
    {
    }
}
