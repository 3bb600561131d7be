/*
 * Maps the project assignation entity to the ProjectAssignations table for Entity Framework Core.
 * Rows are keyed by ProjectAssignationId and need both a start date and a completion date. The
 * entity key type is generic, and the non-generic subclass fixes it to int.
 */
using System;
using Portal.Shared.Core.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Portal.Shared.Data.Configurations
{
    public class ProjectAssignationConfiguration : ProjectAssignationConfiguration<int>
    {
    }

    public class ProjectAssignationConfiguration<TKey> : BaseEntityConfiguration<ProjectAssignations<TKey>, TKey> where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";

        public override void Configure(EntityTypeBuilder<ProjectAssignations<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("ProjectAssignations");
            entityBuilder.HasKey(a => a.ProjectAssignationId);
            entityBuilder.Property(p => p.ProjectID);
            entityBuilder.Property(p => p.StartDate).HasMaxLength(Globals.LengthMD).IsRequired(true);
            entityBuilder.Property(p => p.CompletionDate).HasMaxLength(Globals.LengthMD).IsRequired(true);
            // This runs after the mappings above, so any setting the base class makes on the same
            // members replaces the one made here.
            base.Configure(entityBuilder);
        }
    }
}
