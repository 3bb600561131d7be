/*
 * Maps organization records to the Organizations table keyed by OrganizationId. Six code-valued
 * columns are required, restricted foreign keys into the codes without navigations, while Band
 * carries the TypeCode navigation under EF Core's default rules. The remaining columns are plain
 * required or optional values capped at the medium length, plus a timesheet flag and an optional
 * enable date. The base mapping is applied last.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Portal.Shared.Core.Models;
using System;

namespace Portal.Shared.Data.Configurations
{
    public class OrganizationConfiguration : OrganizationConfiguration<int>
    {

    }

    public class OrganizationConfiguration<TKey> : BaseEntityConfiguration<Organizations<TKey>, TKey>
        where TKey : IEquatable<TKey>
    {
        protected internal const string discriminator = "ItemType";


        public override void Configure(EntityTypeBuilder<Organizations<TKey>> entityBuilder)
        {
            entityBuilder.ToTable("Organizations");
            entityBuilder.HasKey(a => a.OrganizationId);
            entityBuilder.Property(p => p.DateOfJoining).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.Active).IsRequired();
            // Category, Designation, ReportingManagerType, Department, OfficeLocation and
            // CurrentWorkingLocation are each a required, restricted key into the codes, mapped
            // without a navigation because the TypeCode navigation belongs to Band below.
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.Category).OnDelete(DeleteBehavior.Restrict).IsRequired();
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.Designation).OnDelete(DeleteBehavior.Restrict).IsRequired();
            // ReportingManager is a stored value of its own; only ReportingManagerType points into
            // the codes.
            entityBuilder.Property(p => p.ReportingManager).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.ReportingManagerType).OnDelete(DeleteBehavior.Restrict).IsRequired();
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.Department).OnDelete(DeleteBehavior.Restrict).IsRequired();
            entityBuilder.Property(p => p.OfficialMailId).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(p => p.OfficialContactNumber).HasMaxLength(Globals.LengthMD);
            entityBuilder.Property(p => p.DeskId).HasMaxLength(Globals.LengthMD);
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.OfficeLocation).OnDelete(DeleteBehavior.Restrict).IsRequired();
            entityBuilder.HasOne<Code>().WithMany().HasForeignKey(c => c.CurrentWorkingLocation).OnDelete(DeleteBehavior.Restrict).IsRequired();
            // Unlike the other code links, Band sets no Restrict or IsRequired, so its
            // requiredness and delete behavior come from conventions on Band's nullability.
            entityBuilder.HasOne(a => a.TypeCode).WithMany().HasForeignKey(c => c.Band);
            // Registers TimeSheetEnable with the default mapping and no extra facets.
            entityBuilder.Property(x => x.TimeSheetEnable);
            // IsRequired(false) makes the column nullable, which needs a TSEnableDate type that
            // can hold null.
            entityBuilder.Property(x => x.TSEnableDate).IsRequired(false);

            base.Configure(entityBuilder);
        }
    }
}
