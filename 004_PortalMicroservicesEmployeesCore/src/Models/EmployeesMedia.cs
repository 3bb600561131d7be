/*
 * Media record that carries its owning EmployeeId and declares no _EntityId override.
 */
using Portal.Shared.Core.Models;

namespace Portal.Microservices.Employees.Core.Models
{
    public class EmployeesMedia : Media
    {
        public int EmployeeId { get; set; }
    }
}
