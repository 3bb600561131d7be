/*
 * Holds one typed amount within an employee's salary revision. TypeCodeId gives its type, and
 * SalaryRevisionId points to the parent revision.
 */
using Portal.Shared.Core.Models;
using System;

namespace Portal.Microservices.Finance.Core.Models
{
    public class SalaryRevisionComponents: BaseEntity
    {
        public int SalaryRevisionComponentId { get; set; }
        public int EmployeeId { get; set; }
        public int SalaryRevisionId { get; set; }
        public float Amount { get; set; }
        public Guid TypeCodeId { get; set; }
        public string Data { get; set; }
        public virtual Code code { get; set; }
        /// <summary>
        /// Reads and writes SalaryRevisionComponentId as the base entity id.
        /// </summary>
        protected override int _EntityId { get => SalaryRevisionComponentId; set => SalaryRevisionComponentId = value; }
    }
}
