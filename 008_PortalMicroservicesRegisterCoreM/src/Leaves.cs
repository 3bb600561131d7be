/*
 * Represents one leave request: its type, reason, date range, duration, number of days, work
 * location, and approval with its own remarks.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace Portal.Microservices.Register.Core.Models
{
    public class Leaves : Portal.Shared.Core.Models.BaseEntity
    {
        public int LeavesId { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// LeaveType and Duration are both Guids, so neither carries a number directly.
        /// </summary>
        public Guid LeaveType { get; set; }
        public string Reason { get; set; }
        public int ApprovedBy { get; set; }// from Employee Records
        public Guid Approved { get; set; }// from code TYPES
        /// <summary>
        /// Approval text lives in ApprovalRemarks here, where sibling classes use Remarks.
        /// </summary>
        public string ApprovalRemarks { get; set; }
        /// <summary>
        /// FromDate and ToDate are stored alongside Days, and this class does not check them
        /// against each other.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }

        public Guid Duration { get; set; }
        public Guid WorkLocation { get; set; }
        public int ReportingManager { get; set; }
        public int EmployeeId { get; set; }
        public virtual Portal.Shared.Core.Models.Code TypeCode { get; set; } // from code indicates Type
        /// <summary>
        /// Days is a float, so half days such as 0.5 fit.
        /// </summary>
        public float Days { get; set; }
        /// <summary>
        /// Routes the base class's _EntityId to LeavesId.
        /// </summary>
        protected override int _EntityId
        {
            get => LeavesId;
            set => LeavesId = value;
        }
    }
}
