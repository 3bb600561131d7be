/*
 * Maps the generic Attributes entity to the Attributes table with a required type code, an
 * optional code value and a free-text Value, then applies the shared audit rules; the int subclass
 * fixes the key type.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore;
using Portal.Shared.Core.Models;

namespace Portal.Shared.Data.Configurations
{
    public class AttributeConfiguration : AttributeConfiguration<int>
    {
    }
    
    public class AttributeConfiguration<TKey> : BaseEntityConfiguration<Attributes<TKey>, TKey> where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";
        public override void Configure(EntityTypeBuilder<Attributes<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Attributes");
            entityBuilder.HasKey(a => a.AttributeId);
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.TypeCodeId).OnDelete(DeleteBehavior.Restrict).IsRequired();
            // IsRequired(false) lets ValueCodeId be null, unlike TypeCodeId, yet Restrict still
            // blocks deleting a Code that some attribute points at.
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.ValueCodeId).OnDelete(DeleteBehavior.Restrict).IsRequired(false);
            entityBuilder.Property(p => p.Value).HasMaxLength(Globals.LengthMD);
            entityBuilder.Property(p => p.Active).HasMaxLength(Globals.LengthMD);
            base.Configure(entityBuilder);
        }
    }
}
