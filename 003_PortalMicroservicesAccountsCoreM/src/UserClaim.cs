/*
 * Claim record whose EmployeeId reads and writes the inherited UserId and has no separate storage.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;

namespace Portal.Microservices.Accounts.Core.Models
{
    public class UserClaim : IdentityUserClaim<int>
    {
        public int EmployeeId { get { return UserId; } set { UserId = value; } }
    }
}
