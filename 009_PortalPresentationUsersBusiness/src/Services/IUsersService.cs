/*
 * Declares asynchronous user management over the accounts User model: add, update and delete take
 * the acting username and return Identity's IdentityResult, while lookups go by id, name, email,
 * role, external login or an integer-keyed user claim.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Portal.Microservices.Accounts.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public interface IUsersService
    {
        Task<IdentityResult> AddUserAsync(User user, string username);
        Task<IdentityResult> DeleteUserAsync(string userId, string username);
        Task<User> GetByIdAsync(string userId);
        Task<User> GetByNameAsync(string username);
        Task<IdentityResult> UpdateUserAsync(User user, string username);
        /// <summary>
        /// The claim uses IdentityUserClaim&lt;int&gt;, so claims here carry an int user key.
        /// </summary>
        Task<List<User>> GetByClaimAsync(IdentityUserClaim<int> claim);
        /// <summary>
        /// An external login is identified by the provider name together with the provider's key.
        /// </summary>
        Task<List<User>> GetByLoginAsync(string loginProvider, string providerKey);
        Task<List<User>> GetByRoleAsync(string roleId);
        Task<User> GetByEmailAsync(string email);
        /// <summary>
        /// Returns all of the user's claims as one string rather than as a list.
        /// </summary>
        Task<string> GetAllClaimsForUser(string userId);
    }
}
