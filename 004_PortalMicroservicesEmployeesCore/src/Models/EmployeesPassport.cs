/*
 * Passport for an employee, with _EntityId mapped onto EmployeeId and a virtual list of visas,
 * each of which also carries a PassportId.
 */
using System.Collections.Generic;

using Portal.Shared.Core.Models;

namespace Portal.Microservices.Employees.Core.Models
{
    public class EmployeesPassport : Passports
    {
        public int EmployeeId { get; set; }

        protected override int _EntityId { get { return EmployeeId; } set { EmployeeId = value; } }

        public virtual List<EmployeesVisa> EmployeesVisa { get; set; }
    }
}
