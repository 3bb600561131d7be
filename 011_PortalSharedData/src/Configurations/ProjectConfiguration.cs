/*
 * Maps the project entity to the Projects table, keyed by ProjectId. The client, manager, status
 * and shift columns are required, and every project must link to one code row through its Code
 * foreign key. The non-generic subclass fixes the key type to int.
 */
using System;
using Portal.Shared.Core.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Portal.Shared.Data.Configurations
{
    public class ProjectConfiguration : ProjectConfiguration<int>
    {
    }

    public class ProjectConfiguration<TKey> : BaseEntityConfiguration<Project<TKey>, TKey> where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";

        public override void Configure(EntityTypeBuilder<Project<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Projects");
            entityBuilder.HasKey(a => a.ProjectId);
            entityBuilder.Property(p => p.ClientName).HasMaxLength(Globals.LengthMD).IsRequired(true);
            entityBuilder.Property(p => p.ClientManager).HasMaxLength(Globals.LengthMD).IsRequired(true);
            // The foreign key is required, so a project can't be saved without a code. Restrict
            // makes deleting a code row fail while any project still points at it, instead of
            // deleting those projects along with it.
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.Code).OnDelete(DeleteBehavior.Restrict).IsRequired(true);

            entityBuilder.Property(p => p.Manager).HasMaxLength(Globals.LengthMD).IsRequired(true);
            entityBuilder.Property(p => p.Status).IsRequired(true);
            entityBuilder.Property(p => p.IsShift).IsRequired(true);
            base.Configure(entityBuilder);


        }
    }
}
