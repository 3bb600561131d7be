/*
 * Holds the earnings of one pay slip for an employee: gross and earned gross, basic, HRA,
 * allowances and bonuses. Most lines have a year-to-date total. The PT and ESI earning bases are
 * kept too. PaySlipId ties the record back to its slip.
 */
using Portal.Shared.Core.Models;
using System;

namespace Portal.Microservices.Finance.Core.Models
{
    public class PaySlipEarnings: BaseEntity
    {
        public int PaySlipEarningsId { get; set; }
        public int EmployeeId { get; set; }
        public Nullable<float> OtherEarnings { get; set; }
        /// <summary>
        /// Gross, basic, HRA and total fields are plain floats that default to 0 when unset. The
        /// allowances and bonuses are nullable.
        /// </summary>
        public float GrossEarnings { get; set; }
        public float YtdGrossEarnings { get; set; }
        public string Data { get; set; }
        public  float EarnedGross { get; set; }      
        public     float Basic { get; set; }
        public     float YtdBasic { get; set; }
        public     float TotalEarned { get; set; }
        public     float HRA { get; set; }
        public     float YtdHRA { get; set; }
        public     Nullable<float> EducationAllowance { get; set; }
        public     Nullable<float> YtdEducationAllowance { get; set; }
        public     Nullable<float> MedicalAllowance { get; set; }
        public     Nullable<float> YtdMedicalAllowance { get; set; }
        public    Nullable<float> ConveyanceAllowances { get; set; }
        public     Nullable<float> YtdConveyanceAllowances { get; set; }
        public     Nullable<float> SpecialAllowance { get; set; }
        public     Nullable<float> YtdSpecialAllowance { get; set; }
        public     Nullable<float> PerformanceBonus { get; set; }
        public     Nullable<float> YtdPerformanceBonus { get; set; }
        /// <summary>
        /// Organisation bonus and arrears have only year-to-date fields, with no monthly amount
        /// beside them.
        /// </summary>
        public     Nullable<float> YtdOrganisationBonus { get; set; }
        public     Nullable<float> YtdArrears { get; set; }
        /// <summary>
        /// EarningsforPT and EarnedGrossESI store the earnings bases for PT and ESI apart from the
        /// other gross figures.
        /// </summary>
        public     Nullable<float> EarningsforPT { get; set; }
        public     Nullable<float> EarnedGrossESI { get; set; }

        public int PaySlipId { get; set; }
        /// <summary>
        /// Reads and writes PaySlipEarningsId as the base entity id.
        /// </summary>
        protected override int _EntityId { get => PaySlipEarningsId; set => PaySlipEarningsId = value; }
    }
}
