/*
 * Timesheet page model that inherits the team flag and holds a summary, paged timesheets and
 * supporting lists; the helper classes carry display cells and approval keys.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Domain.PagedList;
using System;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class TimeSheetViewModel : BaseViewModel
    {
        public TimeSheetExtension TimeSheetExtension { get; set; }
        /// <summary>
        /// Paged, while DatesOfMonth, Timesheetevent, Holidaydata and Leaves are plain lists.
        /// </summary>
        public PagedList<TimeSheets> TimeSheets { get; set; }
        public List<Code> Codes { get; set; }
        public List<BaseEmployee> BaseEmployees { get; set; }
        public FiltersModel FiltersModel { get; set; }
        public List<DateTime> DatesOfMonth { get; set; }
        public List<TimeSheetEvent> Timesheetevent { get; set; }
        public List<HolidayData> Holidaydata { get; set; }
        public List<Leaves> Leaves { get; set; }

    }
    /// <summary>
    /// One display cell whose Date is a string, not a DateTime, with flags for enable, half-day and
    /// edit eligibility.
    /// </summary>
    public class TimeSheetDisplayData
    {
        public string Date { get; set; }

        public string Value { get; set; }

        public int TimesheetId { get; set; }

        public bool Enable { get; set; }

        public bool isHalfDay { get; set; }

        public bool eligibleForEdit { get; set; }
    }

    /// <summary>
    /// Selects one employee, month, year and project; Month and Year are plain ints here, not
    /// nullable as in FiltersModel.
    /// </summary>
    public class ApprovalData
    {
        public int EmployeeId { get; set; }

        public int Month { get; set; }

        public int Year { get; set; }

        public Guid ProjectCode { get; set; }
    }
}
