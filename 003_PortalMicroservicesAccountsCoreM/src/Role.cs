/*
 * Role type closed over the plain role-permission link record.
 */
namespace Portal.Microservices.Accounts.Core.Models
{
    public class Role : IdentityRole<IdentityRolePermission>
    {
        public Role() : base()
        { }
    }
}
