/*
 * Holds one salary revision for an employee, with its effective and issue dates. It stores the
 * annual and monthly CTC and gross, the past CTC, and the old and new designations. It also holds
 * its list of typed components.
 */
using Portal.Shared.Core.Models;
using System;
using System.Collections.Generic;

namespace Portal.Microservices.Finance.Core.Models
{
    public class SalaryRevisions: BaseEntity
    {
        public int SalaryRevisionId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime EffectiveDate { get; set; }
        public int Year { get; set; }
        public float AnnualCTC { get; set; }
        public float MonthlyCTC { get; set; }
        public float MonthlyGross { get; set; }
        public float AnnualGross { get; set; }
        public string Data { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime IssueDate { get; set; }
        /// <summary>
        /// PastCTC and OldDesignation sit beside AnnualCTC and NewDesignation, so one row shows
        /// both sides of the change.
        /// </summary>
        public float PastCTC { get; set; }
        public Guid NewDesignation { get; set; }
        public Guid OldDesignation{ get; set; }
        public virtual Code Code { get; set; }
        /// <summary>
        /// Each component in this list carries a SalaryRevisionId that points back to this
        /// revision.
        /// </summary>
        public virtual List<SalaryRevisionComponents> SalaryRevisionComponents { get; set; }
        protected override int _EntityId { get => SalaryRevisionId; set => SalaryRevisionId = value; }
    }
}
