/*
 * Records leave earned by an employee for a month and year, together with the rate, the approval
 * details and remarks.
 */
using System;

namespace Portal.Microservices.Register.Core.Models
{
    public class EarnedLeave : Portal.Shared.Core.Models.BaseEntity
    {
        public int EarnedLeaveId { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// EarnedRate is a Guid, not a number, so it holds no numeric rate of its own.
        /// </summary>
        public Guid EarnedRate { get; set; }
        /// <summary>
        /// Month is a Guid, while Year is an int.
        /// </summary>
        public Guid Month { get; set; }
        public int Year { get; set; }
        public int ApprovedBy { get; set; }// from Employee Records
        public Guid Approved { get; set; }// from code TYPES
        public int ReportingManager { get; set; } // from Employee Records
        public string Remarks { get; set; }
        public int EmployeeId { get; set; } // from Employee Records
        /// <summary>
        /// Unlike the TypeCode on sibling classes, this one carries no remark about what it
        /// indicates.
        /// </summary>
        public virtual Portal.Shared.Core.Models.Code TypeCode { get; set; }
        /// <summary>
        /// Points the base class's _EntityId at EarnedLeaveId.
        /// </summary>
        protected override int _EntityId
        {
            get => EarnedLeaveId;
            set => EarnedLeaveId = value;
        }
    }
}
