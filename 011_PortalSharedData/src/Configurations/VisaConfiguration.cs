/*
 * Maps the visa entity to the Visas table, keyed by VisaId. Issue and expiry dates are required. A
 * visa also has two required foreign keys into the code rows, one for country and one for visa
 * type. The non-generic subclass fixes the key type to int.
 */
using System;
using Portal.Shared.Core.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Portal.Shared.Data.Configurations
{
    public class VisaConfiguration : VisaConfiguration<int>
    {
    }

    public class VisaConfiguration<TKey> : BaseEntityConfiguration<Visa<TKey>, TKey> where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";

        public override void Configure(EntityTypeBuilder<Visa<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Visas");
            entityBuilder.HasKey(a => a.VisaId);
            entityBuilder.Property(p => p.VisaIssueDate).HasMaxLength(Globals.LengthMD).IsRequired(true);
            entityBuilder.Property(p => p.VisaExpiryDate).HasMaxLength(Globals.LengthMD).IsRequired(true);
            // Country is a key into the codes on its own, and VisaType goes through the TypeCode
            // navigation; Restrict blocks deleting any code still in use.
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.Country).OnDelete(DeleteBehavior.Restrict).IsRequired(true);
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.VisaType).OnDelete(DeleteBehavior.Restrict).IsRequired(true);
            // This runs after the table, key and relationship mappings, so the base class's
            // settings replace these wherever both touch the same member.
            base.Configure(entityBuilder);
        }
    }
}
