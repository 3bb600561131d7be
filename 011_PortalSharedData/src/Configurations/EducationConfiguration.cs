/*
 * Maps education records to the Educations table keyed by EducationId, with a required, restricted
 * link to a type code and five required details, each capped at the medium shared length; the
 * non-generic subclass fixes the key to int.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Portal.Shared.Core.Models;
using System;

namespace Portal.Shared.Data.Configurations
{
    public class EducationConfiguration : EducationConfiguration<int>
    {

    }

    public class EducationConfiguration<TKey> : BaseEntityConfiguration<Educations<TKey>, TKey>
        where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";


        public override void Configure(EntityTypeBuilder<Educations<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Educations");
            entityBuilder.HasKey(a => a.EducationId);
            // The type code is mandatory, and Restrict blocks deleting a code that any education
            // row still uses.
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.TypeCodeId).OnDelete(DeleteBehavior.Restrict).IsRequired();
            entityBuilder.Property(p => p.YearOfPassing).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.Board).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.Institute).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.Score).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.Stream).HasMaxLength(Globals.LengthMD).IsRequired();

            // The base mapping is applied after these settings.
            base.Configure(entityBuilder);
        }
    }
}
