/*
 * Defines timesheet shapes for display: TimeSheetExtension summarises one employee's timesheet for
 * a period with names, status, total hours, raw entries and a code table, while
 * TimeSheetDisplayDataExtension adds per-day hours and a Disable flag to the base display data.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Portal.Microservices.Register.Core.Models;
using Portal.Gateways.Users.Core.Models;
using Portal.Shared.Core.Models;

namespace ZalbeVex.Shared.ViewModels.Register
{
    public class TimeSheetExtension
    {
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string Project { get; set; }
        public string Status { get; set; }
        public string ReportingManagerName { get; set; }
        public string ApproverName { get; set; }
        public decimal TotalHours { get; set; }
        public string ProfileImage { get; set; }
        public string Week { get; set; }
        public int Year { get; set; }
        public string Month { get; set; }
        public List<TimeSheets> TimeSheetData { get; set; }
        public int Count { get; set; }
        public List<Code> Codes { get; set; }
    }

    public class TimeSheetDisplayDataExtension : TimeSheetDisplayData
    {
        /// <summary>
        /// Observable, so adding or removing days raises collection-change events.
        /// </summary>
        public ObservableCollection<HoursCollection> HoursCollection { get; set; }
        public bool Disable { get; set; }
    }
}
