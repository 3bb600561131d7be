/*
 * Defines the permission contract and a generic permission entity whose Roles collection holds
 * link records that pair role and permission ids.
 */
using Portal.Shared.Core.Models;
using System.Collections.Generic;

namespace Portal.Microservices.Accounts.Core.Models
{
    public interface IPermission<TRolePermission>
    where TRolePermission : IRolePermission
    {
        int Id { get; }
        string Name { get; set; }
        ICollection<TRolePermission> Roles { get; set; }
    }

    public class IdentityPermission<TRolePermission> : BaseTemporalEntity, IPermission<TRolePermission>
    where TRolePermission : IdentityRolePermission
    {
        /// <summary>
        /// The public setter widens the interface, which only requires Id to be readable.
        /// </summary>
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public string DisplayName { get; set; }
        public string Application { get; set; }
        public string Controller { get; set; }
        public string ControllerDisplayName { get; set; }
        public string Data { get; set; }
        public bool Active { get; set; }
        public bool IsVisible { get; set; }

        public virtual ICollection<TRolePermission> Roles { get; set; }

        /// <summary>
        /// Reads and writes of _EntityId go straight to Id, so the base entity and this class
        /// always share one key.
        /// </summary>
        protected override int _EntityId { get => Id; set => Id = value; }
    }
}
