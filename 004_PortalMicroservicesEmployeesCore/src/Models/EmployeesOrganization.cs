/*
 * Organization record for an employee, of which BaseEmployee holds just one, with _EntityId mapped
 * onto EmployeeId.
 */
using Portal.Shared.Core.Models;

namespace Portal.Microservices.Employees.Core.Models
{
    public class EmployeesOrganization : Organizations
    {
        public int EmployeeId { get; set; }

        protected override int _EntityId { get { return EmployeeId; } set { EmployeeId = value; } }
    }
}
