/*
 * Wraps one Attendance record together with pre-formatted values and flags that are shown beside
 * it.
 */
using Portal.Microservices.Register.Core.Models;

namespace Portal.Gateways.Users.Core.Models
{
    public class AttendanceExtensionModel
    {
        /// <summary>
        /// The wrapped record; every member after it is a string except the single TimeSheetEntered
        /// flag.
        /// </summary>
        public Attendance Attendance { get; set; }
        public string ExpectedInTimeExport { get; set; }
        public string ExpectedOutTimeExport { get; set; }
        public string AttendanceDuration { get; set; }
        public string LeaveDuration { get; set; }
        public string LeaveApproved { get; set; }
        public string LeaveApprovalRemarks { get; set; }
        public bool TimeSheetEntered { get; set; }
        public string TimeSheetApproved { get; set; }
        public string EmployeeName { get; set; }
    }
}
