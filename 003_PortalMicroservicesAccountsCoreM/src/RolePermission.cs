/*
 * Non-generic link subclass that adds only a parameterless constructor.
 */
namespace Portal.Microservices.Accounts.Core.Models
{
    public class RolePermission : IdentityRolePermission
    {
        public RolePermission() : base()
        { }
    }
}
