/*
 * Holds one employee's pay slip for a month and year. It records the bank account, designation,
 * days worked, leave and loss-of-pay days, net pay, fixed gross and monthly CTC. It links to a
 * code and to one deductions record and one earnings record.
 */
using Portal.Shared.Core.Models;
using System;

namespace Portal.Microservices.Finance.Core.Models
{
    public class PaySlip: BaseEntity
    {
        public int PaySlipId { get; set; }
        public int EmployeeId { get; set; }
        public int Month { get; set; }
        public string BankAcNo { get; set; }
        public int Year { get; set; }
        public Guid Designation { get; set; }
        public float DaysWorked { get; set; }
        /// <summary>
        /// LOPDays and DaysLeave may be null, while DaysWorked defaults to 0.
        /// </summary>
        public Nullable<float> LOPDays { get; set; }
        public Nullable<float> DaysLeave { get; set; }
        public string Data { get; set; }
        public float NetPay { get; set; }
        public Nullable<float> FixedGross { get; set; }
        public Nullable<float> MonthlyCTC { get; set; }
        public virtual Code code { get; set; }
        public virtual PaySlipDeductions PaySlipDeductions { get; set; }
        public virtual PaySlipEarnings PaySlipEarnings { get; set; }

        /// <summary>
        /// Reads and writes PaySlipId as the base entity id.
        /// </summary>
        protected override int _EntityId { get => PaySlipId; set => PaySlipId=value; }
    }
}
