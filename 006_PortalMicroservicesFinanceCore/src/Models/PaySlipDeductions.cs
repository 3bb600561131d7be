/*
 * Holds the deductions of one pay slip for an employee. Most deduction lines come paired with a
 * year-to-date total. It also keeps loan balances and the employer's PF and ESI shares. PaySlipId
 * ties the record back to its slip.
 */
using Portal.Shared.Core.Models;
using System;
using System.ComponentModel.DataAnnotations;

namespace Portal.Microservices.Finance.Core.Models
{
    public class PaySlipDeductions: BaseEntity
    {
        public int PaySlipDeductionId { get; set; }
        public int EmployeeId { get; set; }
        /// <summary>
        /// Every amount in this class is nullable, so a deduction that does not apply can stay null
        /// instead of 0.
        /// </summary>
        public Nullable<float> PF { get; set; }
        public Nullable<float> YtdPF { get; set; }
        public Nullable<float> ESI { get; set; }
        public Nullable<float> YtdESI { get; set; }
        public Nullable<float> StaffLoan { get; set; }
        public Nullable<float> YtdStaffLoan { get; set; }
        public Nullable<float> OtherDeductions { get; set; }
        /// <summary>
        /// The year-to-date partner of OtherDeductions is named YtdOthersDeductions, with an extra
        /// s, and YTDOthers below is a separate field.
        /// </summary>
        public Nullable<float> YtdOthersDeductions { get; set; }
        public Nullable<float> ProfessionalTax { get; set; }
        public Nullable<float> YtdProfessionalTax { get; set; }
        public Nullable<float> TDS { get; set; }
        public Nullable<float> YtdTDS { get; set; }
        public Nullable<float> TotalDeduction { get; set; }
        public Nullable<float> YtdTotalDeduction { get; set; }
        public Nullable<float> LopAmount { get; set; } 
        public Nullable<float> YTDOthers { get; set; }
        /// <summary>
        /// PT and YtdPT are separate from ProfessionalTax and YtdProfessionalTax, so setting one
        /// pair leaves the other pair unchanged.
        /// </summary>
        public Nullable<float> PT { get; set; }
        public Nullable<float> YtdPT { get; set; }    
        public Nullable<float> TotalEducation { get; set; }
        public Nullable<float> OutstandingLoanbalance { get; set; }
        public Nullable<float> ClosingLoanBalance { get; set; }
        /// <summary>
        /// The employer's contributions sit in the same record as the employee's own deductions.
        /// </summary>
        public Nullable<float> EmployerMandatoryPF { get; set; }
        public Nullable<float> EmployerPensionSchemePF { get; set; }
        public Nullable<float> PFEmployer { get; set; }
        public Nullable<float> EmployerESI { get; set; }

        public int PaySlipId { get; set; }
        public string Data { get; set; }

        /// <summary>
        /// Reads and writes PaySlipDeductionId as the base entity id.
        /// </summary>
        protected override int _EntityId { get => PaySlipDeductionId; set => PaySlipDeductionId = value; }
    }
}
