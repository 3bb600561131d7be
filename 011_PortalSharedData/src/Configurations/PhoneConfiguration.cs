/*
 * Maps phone entities keyed by PhoneId, splitting the number into fixed-width parts and an
 * extension, and requires each phone to reference a type code under Restrict.
 */
using System;
using Portal.Shared.Core.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Portal.Shared.Data.Configurations
{
    public class PhoneConfiguration : PhoneConfiguration<int>
    {

    }

    public class PhoneConfiguration<TKey> : BaseEntityConfiguration<Phone<TKey>, TKey> where TKey : IEquatable<TKey>
    
    {
           
        protected internal const string discriminator = "ItemType";

        public override void Configure(EntityTypeBuilder<Phone<TKey>> entityBuilder)
        {
            // nameof ignores the type argument, so this always yields the table name Phones.
            entityBuilder.ToTable(nameof(Phone<TKey>) + "s");
            entityBuilder.HasKey(a => a.PhoneId);
            // The area code and exchange are capped at 3 characters and the line at 4; these are
            // literal widths, unlike the shared constants.
            entityBuilder.Property(p => p.AreaCode).HasMaxLength(3);
            entityBuilder.Property(p => p.Exchange).HasMaxLength(3);
            entityBuilder.Property(p => p.Line).HasMaxLength(4);
            entityBuilder.Property(p => p.Extension).HasMaxLength(Globals.LengthSM);
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.TypeCodeId).OnDelete(DeleteBehavior.Restrict).IsRequired(true);

            base.Configure(entityBuilder);
        }
    }
}
