/*
 * Maps passport entities to the Passports table keyed by PassportId, with a required number, issue
 * date and expiry date; no type code relationship is set here, unlike the sibling mappings.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Portal.Shared.Core.Models;
using System;

namespace Portal.Shared.Data.Configurations
{
    public class PassportConfiguration : PassportConfiguration<int>
    {

    }

    public class PassportConfiguration<TKey> : BaseEntityConfiguration<Passports<TKey>, TKey>
        where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";

        public override void Configure(EntityTypeBuilder<Passports<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Passports");
            entityBuilder.HasKey(a => a.PassportId);
            entityBuilder.Property(p => p.PassportNumber).HasMaxLength(Globals.LengthMD).IsRequired();
            // The issue and expiry dates are configured alike: both are required and capped at the
            // medium shared length.
            entityBuilder.Property(p => p.PassportIssueDate).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.PassportExpiryDate).HasMaxLength(Globals.LengthMD).IsRequired();



            // The base mapping is applied last.
            base.Configure(entityBuilder);
        }
    }
}
