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
}
