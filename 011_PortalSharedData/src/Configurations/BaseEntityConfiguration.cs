/*
 * Provides the base entity configuration that the configurations shown here call last, adding
 * required audit columns before passing on to the object-level configuration; the one-parameter
 * form fixes the key to int.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;
using Portal.Shared.Core.Extensions;
using Portal.Shared.Core.Models;


namespace Portal.Shared.Data.Configurations
{
    /// <summary>
    /// Configures the db properties/relations.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity type to configure. The type must derive from BaseEntity.</typeparam>
    public class BaseEntityConfiguration<TEntity> : BaseEntityConfiguration<TEntity, int> where TEntity : BaseEntity
    {

    }

    public class BaseEntityConfiguration<TEntity, TKey> : BaseObjectConfiguration<TEntity>
        where TEntity : BaseEntity<TKey>
        where TKey : IEquatable<TKey>
    {
        public override void Configure(EntityTypeBuilder<TEntity> entityBuilder)
        {
            // Created and Modified are required, and CreatedBy and ModifiedBy are required strings
            // of at most 50 characters, so all four audit fields must be filled before saving.
            entityBuilder.Property(e => e.Created).IsRequired();
            entityBuilder.Property(e => e.CreatedBy).HasMaxLength(Globals.LengthMD).IsRequired();
            entityBuilder.Property(e => e.Modified).IsRequired();
            entityBuilder.Property(e => e.ModifiedBy).HasMaxLength(Globals.LengthMD).IsRequired();
            base.Configure(entityBuilder);
        }
    }
}
