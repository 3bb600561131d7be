/*
 * Gives temporal entities non-null Effective and Expiration columns, then hands the rest of the
 * mapping to the base entity configuration.
 */
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Portal.Shared.Core.Models;
using System;

namespace Portal.Shared.Data.Configurations
{
    /// <summary>
    /// Shortcut for temporal entities whose key type is int.
    /// </summary>
    public class BaseTemporalEntityConfiguration<TEntity> : BaseTemporalEntityConfiguration<TEntity, int>
        where TEntity : BaseTemporalEntity
    { }

    public class BaseTemporalEntityConfiguration<TEntity, TKey> : BaseEntityConfiguration<TEntity, TKey>
        where TEntity : BaseTemporalEntity<TKey>
        where TKey : IEquatable<TKey>
    {
        public override void Configure(EntityTypeBuilder<TEntity> entityBuilder)
        {            
            entityBuilder.Property(e => e.Effective).IsRequired();
            entityBuilder.Property(e => e.Expiration).IsRequired();          
            // The base mapping runs last, after both dates are made required.
            base.Configure(entityBuilder);
        }
    }
}
