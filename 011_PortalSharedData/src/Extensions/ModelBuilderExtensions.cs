/*
 * Registers a configuration object with a ModelBuilder by handing its Configure method to Entity
 * as the callback that receives the entity's builder.
 */
using Microsoft.EntityFrameworkCore;
using Portal.Shared.Data.Configurations;

namespace Portal.Shared.Data.Extensions
{
    public static class ModelBuilderExtensions
    {
        public static void AddConfiguration<TEntity>(this ModelBuilder modelBuilder, DbEntityConfiguration<TEntity> entityConfiguration) where TEntity : class
        {
            modelBuilder.Entity<TEntity>(entityConfiguration.Configure);
        }
    }
}
