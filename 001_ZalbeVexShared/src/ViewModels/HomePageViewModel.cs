/*
 * Holds home screen summary data (request counts, birthdays and the next shift) plus a small
 * Birthday record with image, date and name.
 */
using System;
using System.Collections.Generic;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using Xamarin.Forms;

namespace ZalbeVex.Shared.ViewModels
{
    /// <summary>
    /// Does not derive from BaseViewModel, so it has no IsBusy, paging or change notification.
    /// </summary>
    public class HomePageViewModel
    {
        public int LeaveRequestsPending { get; set; }
        public int LeaveRequestsApproved { get; set; }

        public int PendingLeaves { get; set; }

        public int PendingCompOffs { get; set; }

        public int PendingShiftSwaps { get; set; }

        public int PendingTimeSheets { get; set; }

        public List<Birthday> Birthdays { get; set; }

        /// <summary>
        /// Holds DateTime.MinValue when never set.
        /// </summary>
        public DateTime NextShift { get; set; }
    }

    public class Birthday
    {
        public string ProfileImage { get; set; }

        public DateTime Date { get; set; }

        public string Name { get; set; }
    }
}
