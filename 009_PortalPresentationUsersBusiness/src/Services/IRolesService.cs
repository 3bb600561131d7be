/*
 * Declares asynchronous role management over the accounts Role model: writes take the acting
 * username and return Identity's IdentityResult, while reads find roles by role id, user id or
 * name.
 */
using Microsoft.AspNetCore.Identity;
using Portal.Microservices.Accounts.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public interface IRolesService
    {
        Task<IdentityResult> AddRoleAsync(Role role, string username);
        Task<IdentityResult> UpdateRoleAsync(Role role, string username);
        Task<IdentityResult> DeleteRoleAsync(string roleId, string username);
        Task<Role> GetByIdAsync(string roleId);
        Task<List<Role>> GetByIdsAsync(string userId);
        Task<List<Role>> GetByNameAsync(string name);
    }
}
