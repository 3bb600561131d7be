/*
 * Maps contact entities to the Contacts table keyed by ContactId, with a required name and number,
 * an optional location, and two restricted foreign keys into the codes; the non-generic class
 * fixes the key type to int.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Portal.Shared.Core.Models;
using System;

namespace Portal.Shared.Data.Configurations
{
    public class ContactConfiguration : ContactConfiguration<int>
    {

    }

    public class ContactConfiguration<TKey> : BaseEntityConfiguration<Contacts<TKey>, TKey>
        where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";


        public override void Configure(EntityTypeBuilder<Contacts<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Contacts");
            entityBuilder.HasKey(a => a.ContactId);
            entityBuilder.Property(p => p.Name).HasMaxLength(Globals.LengthMD).IsRequired();
            // Relationship is a foreign key into the codes, mapped without a navigation because
            // the TypeCode navigation belongs to TypeCodeId below.
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.Relationship).OnDelete(DeleteBehavior.Restrict).IsRequired();
            entityBuilder.Property(p => p.ContactNumber).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.Location).HasMaxLength(Globals.LengthMD);
            // TypeCodeId gets a length cap and is made required before it is used as the foreign
            // key on the next line.
            entityBuilder.Property(p => p.TypeCodeId).HasMaxLength(Globals.LengthMD).IsRequired();
            // Restrict means a code that a contact still references cannot be deleted; the delete
            // fails instead of cascading.
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.TypeCodeId).OnDelete(DeleteBehavior.Restrict).IsRequired();



            base.Configure(entityBuilder);
        }
    }
}
