/*
 * Shapes shift swap requests for display: each request extends the base swap with date and time
 * text, names, images, status and flags saying which actions apply, and the view model holds these
 * requests with a code table and role flags.
 */
using System.Collections.ObjectModel;
using Portal.Shared.Core.Models;
using System.Collections.Generic;
using Portal.Microservices.Register.Core.Models;

namespace ZalbeVex.Shared.ViewModels
{
    public class ShiftSwapViewModel : BaseViewModel
    {
        public ObservableCollection<ShiftSwapExtension> ShiftSwap{ get; set; }
        public List<Code> Codes { get; set; }
        public bool IsEmployee { get; set; }
        public bool IsManager { get; set; }
    }

    public class ShiftSwapExtension : ShiftSwap
    {
        public string ShiftDate { get; set; }
        public string SwapDate { get; set; }
        public string ShiftType { get; set; }
        public string RequestedShiftType { get; set; }
        /// <summary>
        /// Dates and times are strings here, so any formatting must happen before they are
        /// assigned.
        /// </summary>
        public string ShiftStartTime { get; set; }
        public string ShiftEndTime { get; set; }
        public string RequestedShiftStartTime { get; set; }
        public string RequestedShiftEndTime { get; set; }
        public string EmployeeName { get; set; }
        public string SwapPersonName { get; set; }
        public string ReportingManagerName { get; set; }
        public string ApproverName { get; set; }
        public string Status { get; set; }
        public string SwapPersonImage { get; set; }
        public string EmployeeImage { get; set; }
        /// <summary>
        /// Per-request action switches, kept apart from the view model's IsEmployee and IsManager
        /// role flags.
        /// </summary>
        public bool EnableEdit { get; set; }
        public bool EnableCancel { get; set; }
        public bool EnableApprove { get; set; }
        public bool EnableDeny { get; set; }
    }
}
