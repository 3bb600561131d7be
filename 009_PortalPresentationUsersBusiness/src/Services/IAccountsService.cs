/*
 * Async contract for users, roles, claims, permissions, role-to-permission links, sign-in and
 * password resets. Most user and role changes report IdentityResult. Every permission and
 * role-permission change reports SingleCommandResponse. Sign-in attempts report SignInResult, so
 * callers check each kind of outcome in its own way. Only UserSignOut is synchronous.
 */
using Microsoft.AspNetCore.Identity;
using Portal.Microservices.Accounts.Core.Models;
using Portal.Shared.Core.Responses;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public interface IAccountsService
    {
        //Users
        Task<User> GetUserById(string id);

        Task<IdentityResult> AddUsers(User user);

        Task<IdentityResult> AddUserWithPassword(User user, string password);

        Task<IdentityResult> SaveUsers(User user);

        //Roles
        Task<Role> GetRoleById(string id);

        Task<Role> GetRoleByName(string roleName);

        Task<IdentityResult> SaveRole(Role role);

        Task<IdentityResult> AddRole(Role role);

        Task<IdentityResult> AddRoleToUser(User user, Role role);

        /// <summary>
        /// Makes the same link as AddRoleToUser, but from string ids.
        /// </summary>
        Task<IdentityResult> AddRoleToUserById(string userId, string roleId);

        Task<List<string>> GetRolesNamesByUserId(string id);

        //Permissions

        Task<List<Permission>> GetAllPermissions();

        /// <summary>
        /// Permission and role-permission ids are int, unlike the string ids taken by GetUserById
        /// and GetRoleById.
        /// </summary>
        Task<Permission> GetPermissionById(int id);

        Task<SingleCommandResponse> AddPermission(Permission permission);

        Task<SingleCommandResponse> SavePermission(Permission permission);

        Task<SingleCommandResponse> DeletePermission(Permission permission);

        //Role Permissions
        Task<List<RolePermission>> GetAllRolePermission();

        Task<RolePermission> GetRolePermissionById(int id);

        Task<SingleCommandResponse> AddRolePermission(RolePermission rolePermission);

        //Delete Role
        Task<IdentityResult> DeleteRole(Role role);
        Task<List<Claim>> GetUserClaimsByUserId(string id);
        Task<IdentityResult> DeleteUsers(User user);
        Task<SingleCommandResponse> SaveRolePermission(RolePermission rolePermission);
        Task<SingleCommandResponse> DeleteRolePermission(RolePermission rolePermission);
        /// <summary>
        /// The role is given as a string, not as a Role object.
        /// </summary>
        Task<IdentityResult> DeleteRolesByUser(User user, string role);

        Task<List<User>> GetUsersByRoleId(string id);

        Task<List<User>> GetUsersByRoleName(string name);

        Task<SignInResult> GetUserSignInWithPassword(User user, string password);

        Task<SignInResult> GetUserSignInWithUserIdPassword(string userName, string password);

        /// <summary>
        /// Returns only a bool, where GetUserSignInWithUserIdPassword returns the full SignInResult
        /// for the same user name and password.
        /// </summary>
        Task<bool> CheckUserWithUserIdPassword(string userName, string password);

        void UserSignOut();

        /// <summary>
        /// Reports a SignInResult, unlike the IdentityResult of AddUserWithPassword.
        /// </summary>
        Task<SignInResult> AddPassword(User user, string password);

        Task<List<Permission>> GetPermissionsByRoleId(int roleId);

        Task<List<Role>> GetRolesByUserId(string userId);

        Task<List<Permission>> GetPermissionsByUserId(string userId);

        /// <summary>
        /// Does the same lookup as GetPermissionsByUserId, but from a User object.
        /// </summary>
        Task<List<Permission>> GetPermissionsByUser(User user);

        Task<IdentityResult> ResetPassword(string userId, string code, string newPassword);

        /// <summary>
        /// Takes an email address, whereas ResetPassword takes a user id with its code.
        /// </summary>
        Task<string> GeneratePasswordResetToken(string emailId);

        Task<bool> UserEmailExists(string emailId);

        /// <summary>
        /// A claim is identified by its user id, type and value.
        /// </summary>
        Task<IdentityResult> DeleteUserClaims(string userId, string claimType, string claimValue);
    }
}
