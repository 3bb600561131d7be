/*
 * Carries what a dashboard detail screen shows: a title, boolean flags for which section and edit
 * modes apply, and one collection per record kind, each left null until filled.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;

namespace ZalbeVex.Shared.ViewModels
{
    public class DashboardDetailViewModel : BaseViewModel
    {
        public List<Code> Codes { get; set; }
        public string Title { get; set; }

        public string LeaveType { get; set; }
        public bool IsLeaveType { get; set; }

        public bool IsLeaveSummary { get; set; }
        public bool IsEarnedLeave { get; set; }

        public bool IsAdjustments { get; set; }
        public bool IsLeaveEditable { get; set; }
        public bool IsCompOffEditable { get; set; }

        /// <summary>
        /// The edit flags are independent booleans, and nothing here keeps them consistent with
        /// each other or with the section flags above.
        /// </summary>
        public bool EnableEdit { get; set; }
        public ObservableCollection<EarnedLeave> EarnedLeaves { get; set; }
        public ObservableCollection<CompOff> CompOffs { get; set; }
        public ObservableCollection<Leaves> Leaves { get; set; }
        public ObservableCollection<Adjustment> Adjustments { get; set; }

        public ObservableCollection<BaseEmployee> Employees { get; set; }

    }
}
