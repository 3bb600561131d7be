/*
 * Closes the generic permission entity over the plain role-permission link record.
 */
namespace Portal.Microservices.Accounts.Core.Models
{
    public class Permission : IdentityPermission<IdentityRolePermission>
    {
        public Permission() : base()
        { }
    }
}
