/*
 * Nominee record for an employee, with the base _EntityId mapped onto EmployeeId.
 */
using Portal.Shared.Core.Models;

namespace Portal.Microservices.Employees.Core.Models
{
    public class EmployeesNominee : Nominees
    {
        public int EmployeeId { get; set; }
        protected override int _EntityId { get { return EmployeeId; } set { EmployeeId = value; } }
    }
}
