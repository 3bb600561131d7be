/*
 * Holds one employee's declaration for a year and category: the declared and actual amounts, a
 * submitted flag for each, status, approver and remarks, and links to its media and category code.
 */
using Portal.Shared.Core.Interfaces;
using Portal.Shared.Core.Models;
using System;
using System.ComponentModel.DataAnnotations;
using static Portal.Shared.Core.Constants;

namespace Portal.Microservices.Finance.Core.Models
{
    public class Declaration:BaseEntity
    {
        public int DeclarationId { get; set; }

        public int Year { get; set; }

        public int EmployeeId { get; set; }

        public Guid Category { get; set; }

        /// <summary>
        /// Values and Actual are nullable, so an amount not yet given stays null rather than zero.
        /// </summary>
        public Nullable<float> Values { get; set; }

        public Nullable<float> Actual { get; set; }

        public bool ValueSubmitted { get; set; }

        public bool ActualSubmitted { get; set; }

        public string Data { get; set; }

        public Guid Status { get; set; }
        public int ApprovedBy { get; set; }

        public string Remarks { get; set; }

        public virtual DeclarationMedia Media { get; set; }
        public virtual Code CategoryCode { get; set; }

        /// <summary>
        /// Maps the base entity id onto DeclarationId, so both always hold the same value.
        /// </summary>
        protected override int _EntityId { get => DeclarationId; set => DeclarationId=value; }
    }
}
