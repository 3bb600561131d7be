/*
 * Maps the generic Assets entity to the Assets table with its key, serial number, allocation and
 * approval fields, remarks and four required links to Code rows, then applies the shared base
 * rules; AsstesConfiguration fixes the key to int.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore;
using Portal.Shared.Core.Models;

namespace Portal.Shared.Data.Configurations
{
    public class AsstesConfiguration : AssetsConfiguration<int>
    { 
    }

    public class AssetsConfiguration<TKey>  : BaseEntityConfiguration<Assets<TKey>, TKey> where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";

        public override void Configure(EntityTypeBuilder<Assets<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Assets");
            entityBuilder.HasKey(a => a.AssetId);
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.TypeCodeId).OnDelete(DeleteBehavior.Restrict).IsRequired();
            entityBuilder.Property(p => p.SerialNo).HasMaxLength(Globals.LengthMD).IsRequired();
            // Status, StatusPriorCondition and StatusPostCondition each get their own foreign key
            // to Code without a navigation property, so one asset row can point at three different
            // codes; Restrict keeps any of those codes from being deleted while referenced.
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.Status).OnDelete(DeleteBehavior.Restrict).IsRequired();
            entityBuilder.Property(p => p.AllocatedDate).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.ReturnDate).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.AllocatedBy).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.ApprovedBy).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.StatusPostCondition).OnDelete(DeleteBehavior.Restrict).IsRequired();
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.StatusPriorCondition).OnDelete(DeleteBehavior.Restrict).IsRequired();
            entityBuilder.Property(p => p.Remarks).HasMaxLength(Globals.LengthMD);
            // This call comes after the asset-specific rules, and the base adds the audit columns.
            base.Configure(entityBuilder);
        }
    }
}
