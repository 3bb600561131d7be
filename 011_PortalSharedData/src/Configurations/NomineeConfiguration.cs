/*
 * Maps nominee entities to the Nominees table keyed by NomineeId, with required Nominee and
 * NomineeShare values, a link to a contact and a required, restricted type code.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Portal.Shared.Core.Models;
using System;

namespace Portal.Shared.Data.Configurations
{
    public class NomineeConfiguration : NomineeConfiguration<int>
    {

    }

    public class NomineeConfiguration<TKey> : BaseEntityConfiguration<Nominees<TKey>, TKey>
        where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";


        public override void Configure(EntityTypeBuilder<Nominees<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Nominees");
            entityBuilder.HasKey(a => a.NomineeId);
            entityBuilder.Property(p => p.Nominee).HasMaxLength(Globals.LengthMD).IsRequired();
            // Neither requiredness nor delete behavior is set here, so EF Core derives both by
            // convention from whether ContactId is nullable.
            entityBuilder.HasOne(a => a.Contacts).WithMany().HasForeignKey(c => c.ContactId);
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.TypeCodeId).OnDelete(DeleteBehavior.Restrict).IsRequired();
            // NomineeShare is capped like Nominee, at the medium shared length.
            entityBuilder.Property(p => p.NomineeShare).HasMaxLength(Globals.LengthMD).IsRequired();

            base.Configure(entityBuilder);
        }
    }
}
