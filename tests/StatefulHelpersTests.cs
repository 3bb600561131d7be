/*
 * Exercises the SetObjectState extension on entity graphs: each test builds entities, calls it
 * once with the user name "hr", and checks the resulting ObjectState and audit names on the root
 * and on reachable children. The cases cover a new graph, a known id, a state set by the caller, a
 * coupon with a related code, and two nodes that reference each other.
 */
using System.Collections.Generic;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Shared.Core.Enums;
using Portal.Shared.Core.Helpers;
using Portal.Shared.Core.Models;
using Xunit;

namespace Portal.Tests
{
    public class StatefulHelpersTests
    {
        [Fact]
        public void ANewGraphIsAddedThroughoutAndStamped()
        {
            var experience = new EmployeesExperience();
            var address = new EmployeesAddress();
            var employee = new BaseEmployee
            {
                EmployeesExperience = new List<EmployeesExperience> { experience },
                EmployeesAddress = new List<EmployeesAddress> { address }
            };

            employee.SetObjectState("hr");

            // With no id set, the root counts as new, so both creator and modifier are stamped.
            Assert.Equal((ObjectState.Added, "hr", "hr"), (employee.ObjectState, employee.CreatedBy, employee.ModifiedBy));
            Assert.Equal((ObjectState.Added, "hr"), (experience.ObjectState, experience.CreatedBy));
            // A child that is not an int-keyed BaseEntity only takes the parent's state.
            Assert.Equal((ObjectState.Added, null), (address.ObjectState, address.CreatedBy));
        }

        [Fact]
        public void AKnownIdIsModifiedAndAStateSetByTheCallerStays()
        {
            var known = new BaseEmployee { EmployeeId = 42 };
            var deleted = new BaseEmployee { EmployeeId = 42, ObjectState = ObjectState.Deleted };

            known.SetObjectState("hr");
            deleted.SetObjectState("hr");

            // An id of 42 marks an existing row, so only ModifiedBy is stamped and CreatedBy stays
            // null.
            Assert.Equal((ObjectState.Modified, null, "hr"), (known.ObjectState, known.CreatedBy, known.ModifiedBy));
            // Deleted is kept, and the entity is left unstamped.
            Assert.Equal((ObjectState.Deleted, null), (deleted.ObjectState, deleted.ModifiedBy));
        }

        [Fact]
        public void ANewCouponOfAKnownEmployeeIsAddedWithItsNewTypeCode()
        {
            var typeCode = new Code();
            var coupon = new Coupon { EmployeeId = 4, TypeCode = typeCode };

            coupon.SetObjectState("hr");

            // The coupon's EmployeeId of 4 is kept, while the new Code inside it is added and
            // stamped.
            Assert.Equal((ObjectState.Added, 4), (coupon.ObjectState, coupon.EmployeeId));
            Assert.Equal((ObjectState.Added, "hr"), (typeCode.ObjectState, typeCode.CreatedBy));
        }

        [Fact]
        public void AChildPointingBackToItsParentEndsTheWalk()
        {
            var parent = new Node();
            var child = new Node { Parent = parent };
            parent.Child = child;

            // The call must return for the test to pass, because the child's Parent leads back to
            // the root.
            parent.SetObjectState("hr");

            Assert.Equal((ObjectState.Added, ObjectState.Added, "hr"), (parent.ObjectState, child.ObjectState, child.CreatedBy));
        }

        private class Node : BaseEntity
        {
            public int NodeId { get; set; }
            public Node Parent { get; set; }
            public Node Child { get; set; }
            /// <summary>
            /// Maps the key to NodeId, so both nodes keep the default of 0 and are treated as new.
            /// </summary>
            protected override int _EntityId { get => NodeId; set => NodeId = value; }
        }
    }
}
