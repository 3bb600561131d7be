/*
 * Describes one compensatory-off request for an employee: a date range, a reason, remarks, a work
 * location, an approval and an Active flag.
 */
using System;
using System.Text.Json.Serialization;

namespace Portal.Microservices.Register.Core.Models
{
    public class CompOff : Portal.Shared.Core.Models.BaseEntity
    {
        public int CompOffId { get; set; }
        public string Data { get; set; }
        public string Reason { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// FromDate and ToDate are kept separately from Days, and nothing in this class derives one
        /// from the other.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public Guid WorkLocation { get; set; }
        public int ReportingManager { get; set; }
        public int ApprovedBy { get; set; }// from Employee Records
        public Guid Approved { get; set; } // from code TYPES
        /// <summary>
        /// Active is a plain bool, separate from the Guid Approved status.
        /// </summary>
        public Boolean Active { get; set; }
        public int EmployeeId { get; set; } // from Employee Records
        public virtual Portal.Shared.Core.Models.Code TypeCode { get; set; } // from code indicates Type
        /// <summary>
        /// Routes the base class's _EntityId to CompOffId.
        /// </summary>
        protected override int _EntityId
        {
            get => CompOffId;
            set => CompOffId = value;
        }
        /// <summary>
        /// Days is a float, so partial days are allowed.
        /// </summary>
        public float Days { get; set; }
    }
}
