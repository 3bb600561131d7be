/*
 * Project entity whose _EntityId reads and writes the inherited ProjectId, so the two always hold
 * the same value.
 */
using Portal.Shared.Core.Models;

namespace Portal.Microservices.Employees.Core.Models
{
    public class Projects : Project
    {
        protected override int _EntityId
        {
            get { return base.ProjectId; }
            set { base.ProjectId = value; }
        }

    }
}
