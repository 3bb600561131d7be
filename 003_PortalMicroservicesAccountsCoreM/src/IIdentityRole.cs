/*
 * Declares a role contract whose permissions are a settable collection of role-permission link
 * records.
 */
using System.Collections.Generic;

namespace Portal.Microservices.Accounts.Core.Models
{
    public interface IIdentityRole<TRolePermission>
    where TRolePermission : IdentityRolePermission
    {
        ICollection<TRolePermission> Permissions { get; set; }
    }
}
