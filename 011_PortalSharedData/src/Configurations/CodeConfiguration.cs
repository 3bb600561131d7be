/*
 * Maps Code entities, keyed by Guid, to the Codes table with a required Category and Title and an
 * optional Description, each capped by a shared length constant.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Portal.Shared.Core.Models;
using System;

namespace Portal.Shared.Data.Configurations
{
    public class CodeConfiguration : BaseEntityConfiguration<Code, Guid>
    {
        public override void Configure(EntityTypeBuilder<Code> entityBuilder)
        {
            entityBuilder.ToTable("Codes");
            entityBuilder.Property(c => c.Category).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(c => c.Title).HasMaxLength(Globals.LengthLG).IsRequired();
            // There is no IsRequired here, so Description may be null.
            entityBuilder.Property(c => c.Description).HasMaxLength(Globals.LengthXL);           
            base.Configure(entityBuilder);
        }
    }
}
