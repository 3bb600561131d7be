/*
 * Abstract base whose Configure override describes one entity class's mapping on the builder it
 * receives.
 */
using Microsoft.EntityFrameworkCore.Metadata.Builders;  

namespace Portal.Shared.Data.Configurations
{
    public abstract class DbEntityConfiguration<TEntity> where TEntity : class
    {
        public abstract void Configure(EntityTypeBuilder<TEntity> entity);
    }
}
