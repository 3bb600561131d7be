/*
 * Counts of pending leave, comp-off, shift-swap and timesheet requests, plus a manager flag.
 */
namespace Portal.Gateways.Users.Core.Models
{
    public class PendingRequestsModel
    {
        public int LeaveRequests { get; set; }
        public int CompOffRequests { get; set; }
        public int ShiftSwapRequests { get; set; }
        public int TimeSheetsRequests { get; set; }
        public bool IsManager { get; set; }
    }
}
