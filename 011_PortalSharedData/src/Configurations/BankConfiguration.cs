/*
 * Maps the generic Banks entity to the Banks table, requiring an account number, code and name of
 * up to 50 characters plus a type code, then applies the shared audit rules; the int subclass
 * fixes the key type.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore;
using Portal.Shared.Core.Models;

namespace Portal.Shared.Data.Configurations
{
    public class BankConfiguration : BankConfiguration<int>
    {
    }

    public class BankConfiguration<TKey> : BaseEntityConfiguration<Banks<TKey>, TKey> where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";
       
        public override void Configure(EntityTypeBuilder<Banks<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Banks");
            entityBuilder.HasKey(a => a.BankId);
            entityBuilder.Property(p => p.AccountNo).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.Code).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.Name).HasMaxLength(Globals.LengthMD).IsRequired();
            // TypeCode is a navigation property backed by TypeCodeId; Restrict blocks deleting a
            // type code still used by a bank.
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.TypeCodeId).OnDelete(DeleteBehavior.Restrict).IsRequired();
            base.Configure(entityBuilder);
        }
    }
}
