/*
 * Maps every BaseObject-derived entity so that its ObjectState property is left out of the
 * database model and gets no column.
 */
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Portal.Shared.Core.Models;

namespace Portal.Shared.Data.Configurations
{
    public class BaseObjectConfiguration<TEntity> : DbEntityConfiguration<TEntity>
        where TEntity : BaseObject
    {
        public override void Configure(EntityTypeBuilder<TEntity> entityBuilder)
        {
            entityBuilder.Ignore(o => o.ObjectState);
        }
    }
}
