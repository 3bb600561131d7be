/*
 * Defines the link record that pairs one role id with one permission id, both as an interface and
 * as a concrete class.
 */
namespace Portal.Microservices.Accounts.Core.Models
{
    public interface IRolePermission
    {
        int RoleId { get; set; }
        int PermissionId { get; set; }
    }

    public class IdentityRolePermission : IRolePermission
    {
        public virtual int RoleId { get; set; }
        public virtual int PermissionId { get; set; }
    }
}
