/*
 * User-role link whose EmployeeId reads and writes the inherited UserId, so both always hold the
 * same value.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;

namespace Portal.Microservices.Accounts.Core.Models
{
    public class UserRole : IdentityUserRole<int>
    {
        public int EmployeeId { get { return UserId; } set { UserId = value; } }
    }
}
