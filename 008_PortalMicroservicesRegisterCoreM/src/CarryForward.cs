/*
 * Holds the number of days carried forward for an employee in a given month and year, with a date,
 * the reporting manager and the approval details.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Portal.Microservices.Register.Core.Models
{
    public class CarryForward : Portal.Shared.Core.Models.BaseEntity
    {
       public int CarryForwardId { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// Days is a float, so half days such as 1.5 fit.
        /// </summary>
        public float Days { get; set; }
        /// <summary>
        /// Month is a Guid, while Year is an int and Date is a full DateTime.
        /// </summary>
        public Guid Month { get; set; }
        public int Year { get; set; }
        public DateTime Date { get; set; }
        public int ReportingManager { get; set; }
        public int ApprovedBy { get; set; } // from Employee Records
        public Guid Approved { get; set; } // from code TYPES
        public int EmployeeId { get; set; } // from Employee Records
        public virtual Portal.Shared.Core.Models.Code TypeCode { get; set; } // from code indicates Type
        /// <summary>
        /// Routes the base class's _EntityId to CarryForwardId.
        /// </summary>
        protected override int _EntityId
        {
            get => CarryForwardId;
            set => CarryForwardId = value;
        }
    }
}
