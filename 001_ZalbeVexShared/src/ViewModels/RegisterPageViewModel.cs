/*
 * Carries the figures for a register dashboard: attendance counts, next-shift details, timesheet
 * counts by state, leave balances held as floats, and attendance, shift and timesheet collections.
 * Timesheets are grouped per project through TimeSheetsList.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using System.Collections.Generic;

namespace ZalbeVex.Shared.ViewModels
{
    public class RegisterPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Read from App.CurrentDateTime on every get and never stored, so it has no setter here.
        /// </summary>
        public DateTime CurrentDate { get { return App.CurrentDateTime; } }
        public int AttendancePresent { get; set; }
        public int AttendanceAbsent { get; set; }
        public DateTime NextShift { get; set; }
        public int TimeSheetApplied { get; set; }
        public int TimeSheetApproved { get; set; }
        public int TimeSheetRejected { get; set; }
        public int TimeSheetPending { get; set; }
        public float EL { get; set; }
        public float CompOff { get; set;}
        public float WFH { get; set; }
        public float OD { get; set; }
        public float LOP { get; set; }
        public float Adjustments { get; set; }
        public int PendingLeave { get; set; }
        public float ELEntitled { get; set; }
        public float ELAvailed { get; set; }
        public float COAvailed { get; set; }
        public ObservableCollection<Attendance> Attendances { get; set; }
        public ObservableCollection<Shift> Shifts { get; set; }
        public List<Code> Codes { get; set; }
        public ObservableCollection<TimeSheetsList> TimeSheets { get; set; }
        /// <summary>
        /// Both are independent auto-properties; nothing in this class keeps them opposite to each
        /// other.
        /// </summary>
        public bool NextShiftAvailable { get; set; }
        public bool NextShiftNotAvailable { get; set; }
        public bool CurrentShift { get; set; }
        
    }

    /// <summary>
    /// One project's timesheets with the project name on the list; the constructor copies the given
    /// items in.
    /// </summary>
    public class TimeSheetsList : List<TimeSheets>
    {
        public string Project { get; set; }

        public TimeSheetsList(List<TimeSheets> list)
        {
            this.AddRange(list);
        }
    }
}
