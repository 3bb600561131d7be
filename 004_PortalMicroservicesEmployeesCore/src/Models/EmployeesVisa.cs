/*
 * Visa stored under both an employee and a passport, where the inherited _EntityId follows
 * EmployeeId and not PassportId.
 */
using Portal.Shared.Core.Models;

namespace Portal.Microservices.Employees.Core.Models
{
    public class EmployeesVisa : Visa
    {
        public int EmployeeId { get; set; }

        public int PassportId { get; set; }

        protected override int _EntityId { get { return EmployeeId; } set { EmployeeId = value; } }
    }
}
