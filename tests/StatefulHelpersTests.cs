using System.Collections.Generic;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Enums;
using Portal.Shared.Core.Helpers;
using Xunit;

namespace Portal.Tests
{
    public class StatefulHelpersTests
    {
        [Fact]
        public void ANewGraphIsAddedThroughoutAndStamped()
        {
            // With keys left unset, every entity in the graph counts as new, so each is Added with
            // CreatedBy stamped.
            var experience = new EmployeesExperience();
            var address = new EmployeesAddress();
            var employee = new BaseEmployee
            {
                EmployeesExperience = new List<EmployeesExperience> { experience },
                EmployeesAddress = new List<EmployeesAddress> { address }
            };

            employee.SetObjectState("hr");

            Assert.Equal((ObjectState.Added, "hr", "hr"), (employee.ObjectState, employee.CreatedBy, employee.ModifiedBy));
            Assert.Equal((ObjectState.Added, "hr"), (experience.ObjectState, experience.CreatedBy));
            // A child that is not an int-keyed BaseEntity only takes the parent's state.
            Assert.Equal((ObjectState.Added, null), (address.ObjectState, address.CreatedBy));
        }

        [Fact]
        public void AKnownIdIsModifiedAndAStateSetByTheCallerStays()
        {
            // A set EmployeeId marks an existing employee, so it becomes Modified and only
            // ModifiedBy is stamped.
            var known = new BaseEmployee { EmployeeId = 42 };
            // A state chosen before the call is kept, and that entity gets no ModifiedBy stamp
            // either.
            var deleted = new BaseEmployee { EmployeeId = 42, ObjectState = ObjectState.Deleted };

            known.SetObjectState("hr");
            deleted.SetObjectState("hr");

            Assert.Equal((ObjectState.Modified, null, "hr"), (known.ObjectState, known.CreatedBy, known.ModifiedBy));
            Assert.Equal((ObjectState.Deleted, null), (deleted.ObjectState, deleted.ModifiedBy));
        }
    }
}
