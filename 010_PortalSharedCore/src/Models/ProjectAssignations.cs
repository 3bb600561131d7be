/*
 * Project assignment model: ProjectAssignations fixes the key to int, and
 * ProjectAssignations<TKey> maps the entity id onto ProjectAssignationId.
 */
using System;
using Portal.Shared.Core.Interfaces;

namespace Portal.Shared.Core.Models
{
    public abstract class ProjectAssignations : ProjectAssignations<int>
    {
    }

    public abstract class ProjectAssignations<TKey> : BaseEntity<TKey>
                                         , IProjectAssignations<TKey>
        where TKey : IEquatable<TKey>
    {
        protected override TKey _EntityId
        {
            get { return this.ProjectAssignationId; }
            set { this.ProjectAssignationId = value; }
        }

        public TKey ProjectAssignationId { get; set; }

        /// <summary>
        /// Typed as TKey, so the referenced project id shares this record's key type.
        /// </summary>
        public TKey ProjectID { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime CompletionDate { get; set; }
    }
}
