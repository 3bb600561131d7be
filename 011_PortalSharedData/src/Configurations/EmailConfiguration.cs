/*
 * Maps email entities to the Emails table keyed by EmailId; Address and Description are optional
 * and length-capped, and each email must point to a type code that cannot be deleted while it is
 * referenced.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Portal.Shared.Core.Models;
using System;

namespace Portal.Shared.Data.Configurations
{
    public class EmailConfiguration : EmailConfiguration<int>
    {

    }

    public class EmailConfiguration<TKey> : BaseEntityConfiguration<Email<TKey>, TKey>
        where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";


        public override void Configure(EntityTypeBuilder<Email<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Emails");
            entityBuilder.HasKey(a => a.EmailId);
            // There is no IsRequired, so an email row may be stored without an address.
            entityBuilder.Property(p => p.Address).HasMaxLength(Globals.LengthLG);
            entityBuilder.Property(p => p.Description).HasMaxLength(Globals.LengthXL);
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.TypeCodeId).OnDelete(DeleteBehavior.Restrict).IsRequired();




            base.Configure(entityBuilder);
        }
    }
}
