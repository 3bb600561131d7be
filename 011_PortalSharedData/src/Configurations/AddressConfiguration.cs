/*
 * Maps the generic Address entity to the Addresses table with its key, column lengths and required
 * lines, then defers to the shared base configuration for audit columns; the non-generic subclass
 * fixes the key type to int.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore;
using Portal.Shared.Core.Models;

namespace Portal.Shared.Data.Configurations
{
    public class AddressConfiguration :  AddressConfiguration<int>
    { 
    }

    public class AddressConfiguration<TKey>  : BaseEntityConfiguration<Address<TKey>, TKey> where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";

        public override void Configure(EntityTypeBuilder<Address<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Addresses");
            entityBuilder.HasKey(a => a.AddressId);
            entityBuilder.Property(p => p.Name).HasMaxLength(Globals.LengthMD);
            entityBuilder.Property(p => p.Line1).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.Line2).HasMaxLength(Globals.LengthMD);
            entityBuilder.Property(p => p.City).HasMaxLength(Globals.LengthMD);
            // State is a required foreign key to a Code row with no navigation property; Restrict
            // stops a Code from being deleted while any address still uses it.
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.State).OnDelete(DeleteBehavior.Restrict).IsRequired();
            entityBuilder.Property(p => p.Zip).HasMaxLength(Globals.LengthSM).IsRequired();
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.TypeCodeId).OnDelete(DeleteBehavior.Restrict).IsRequired();
            base.Configure(entityBuilder);
        }
    }
}
