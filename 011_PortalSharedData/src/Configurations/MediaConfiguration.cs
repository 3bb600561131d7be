/*
 * Maps media entities to the Media table keyed by MediaId, requiring a Url of up to the
 * extra-large shared length while Key, DisplayText and Data stay optional, and links each row to a
 * required type code under Restrict.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Portal.Shared.Core.Models;
using System;

namespace Portal.Shared.Data.Configurations
{
    public class MediaConfiguration : MediaConfiguration<int>
    {

    }

    public class MediaConfiguration<TKey> : BaseEntityConfiguration<Media<TKey>, TKey>
        where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";


        public override void Configure(EntityTypeBuilder<Media<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Media");
            entityBuilder.HasKey(a => a.MediaId);
            entityBuilder.Property(p => p.Url).HasMaxLength(Globals.LengthXL).IsRequired();
            entityBuilder.Property(p => p.Key).HasMaxLength(Globals.LengthMD);
            entityBuilder.Property(p => p.DisplayText).HasMaxLength(Globals.LengthLG);
            // Data is capped at the medium length like Key, not at the larger Url size.
            entityBuilder.Property(p => p.Data).HasMaxLength(Globals.LengthMD);
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.TypeCodeId).OnDelete(DeleteBehavior.Restrict).IsRequired();
            base.Configure(entityBuilder);
        }
    }
}
