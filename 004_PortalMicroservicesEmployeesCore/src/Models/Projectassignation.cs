/*
 * Links an employee to a project, where EmployeeId backs _EntityId and the virtual Projects
 * property holds the assigned project.
 */
using Portal.Shared.Core.Models;

namespace Portal.Microservices.Employees.Core.Models
{
    public class ProjectAssignation : ProjectAssignations
    {
        public int EmployeeId { get; set; }

        public virtual Projects Projects { get; set; }
        protected override int _EntityId { get { return EmployeeId; } set { EmployeeId = value; } }

    }
}
