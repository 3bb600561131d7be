/*
 * Past-employment record for an employee, holding overall and relevant experience as floats, the
 * employer, designations on entry and exit, a country Guid id, a domain, and the period and dates
 * worked. It derives directly from BaseEntity and maps _EntityId onto EmployeeId, not onto
 * ExperienceId, so the generic id is the owner's id.
 */
using System;

using Portal.Shared.Core.Models;

namespace Portal.Microservices.Employees.Core.Models
{
    public class EmployeesExperience : BaseEntity
    {
        public int ExperienceId { get; set; }

        public float OverallExperience { get; set; }

        public float RelevantExperience { get; set; }

        public string PastEmployerName { get; set; }

        public string EntryDesignation { get; set; }

        public string ExitDesignation { get; set; }

        public Guid Country { get; set; }

        public string Domain { get; set; }

        public string Period { get; set; }

        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }

        public int EmployeeId { get; set; }

        protected override int _EntityId { get { return EmployeeId; } set { EmployeeId = value; } }
    }
}
