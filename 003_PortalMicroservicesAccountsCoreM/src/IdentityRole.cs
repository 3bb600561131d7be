using System.Collections.Generic;

namespace Portal.Microservices.Accounts.Core.Models
{
    /// <summary>
    /// Identity role keyed by int whose permissions are linked through the join type.
    /// </summary>
    public class IdentityRole<TRolePermission> : Microsoft.AspNetCore.Identity.IdentityRole<int>, IIdentityRole<TRolePermission>
    where TRolePermission : IdentityRolePermission
    {
        public virtual ICollection<TRolePermission> Permissions { get; set; }
    }
}
