/*
 * Employee attribute record whose inherited _EntityId getter and setter both go through
 * EmployeeId.
 */
using Portal.Shared.Core.Models;

namespace Portal.Microservices.Employees.Core.Models
{
    public class EmployeesAttributes : Portal.Shared.Core.Models.Attributes
    {
        public int EmployeeId { get; set; }
        protected override int _EntityId { get { return EmployeeId; } set { EmployeeId = value; } }
    }
}
