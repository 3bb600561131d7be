/*
 * Summary of one employee's hours, attendance, leave and timesheet counts, with a list of per-day
 * rows.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using System;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class TimeSheetExtension
    {
        public int EmployeeId { get; set; }

        public string EmployeeName { get; set; }

        /// <summary>
        /// A float total, while ExpectedHours and all the counts below are whole ints.
        /// </summary>
        public float TotalHours { get; set; }

        public int ExpectedHours { get; set; }

        public int TotalAbsent { get; set; }

        public int TotalPresent { get; set; }
        public int TotalLeave { get; set; }

        public int TotalLeaveApproved { get; set; }

        public int TotalLeaveRejected { get; set; }

        public int TotalLOP { get; set; }

        public int TSApproved { get; set; }

        public int TSApplied { get; set; }

        public int TSRejected { get; set; }

        /// <summary>
        /// One row per entry; each row holds its own hours and presence.
        /// </summary>
        public List<HoursPerDay> HoursPerDay { get; set; }

    }

    /// <summary>
    /// A per-day row in which Hours, Presence and LeaveDetail are all kept as text.
    /// </summary>
    public class HoursPerDay
    {
        public DateTime Date { get; set; }

        public string Hours { get; set; }

        public string Presence { get; set; }

        public string LeaveDetail { get; set; }
    }
}
