/*
 * Bundles the data an approvals screen binds to: one child view model per request kind plus a
 * pending count for each; these are plain auto-properties, so changes raise no PropertyChanged
 * notice.
 */
using Portal.Microservices.Register.Core.Models;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Accounts.Core.Models;
using Newtonsoft.Json.Linq;

namespace ZalbeVex.Shared.ViewModels
{
    public class ApprovalsViewModel : BaseViewModel
    {
        public LeaveViewModel Leaves { get; set; }
        
        public ShiftViewModel ShiftSwap { get; set; }
        
        public LeaveViewModel CompOff { get; set; }
        
        public TimeSheetViewModel TimeSheets { get; set; }

        public int PendingLeaves { get; set; }

        public int PendingCompOffs { get; set; }

        public int PendingShiftSwaps { get; set; }

        public int PendingTimeSheets { get; set; }
    }
}
