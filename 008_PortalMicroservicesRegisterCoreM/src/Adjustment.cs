/*
 * Stores one adjustment to an employee's balance for a month and year, along with the approval
 * status and the people involved. The base class reaches the key through the _EntityId override.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Portal.Microservices.Register.Core.Models
{
    public class Adjustment : Portal.Shared.Core.Models.BaseEntity
    {
        public int AdjustmentId { get; set; }
        /// <summary>
        /// Adjusted is a float, so fractional amounts such as 0.5 can be stored.
        /// </summary>
        public float Adjusted { get; set; }
        public int Year { get; set; }
        /// <summary>
        /// Month is a Guid rather than a month number, while Year is a plain int.
        /// </summary>
        public Guid Month { get; set; }
        public string Remarks { get; set; }
        public string Data { get; set; }
        public Guid Approved { get; set; } // from code TYPES

        public int ApprovedBy { get; set; } // from Employee Records

        public int ReportingManager { get; set; } // from Employee Records

        public int EmployeeId { get; set; } // from Employee Records

        public virtual Portal.Shared.Core.Models.Code TypeCode { get; set; } // from code indicates Type

        /// <summary>
        /// Maps the base class's _EntityId onto AdjustmentId, so both names read and write one
        /// value.
        /// </summary>
        protected override int _EntityId
        {
            get => AdjustmentId;
            set => AdjustmentId = value;
        }
    }
}
