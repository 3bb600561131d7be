/*
 * Extension methods that walk the context's tracked entries before a save. One copies each
 * entity's own ObjectState onto Entity Framework's entry state, one stamps each base entity with a
 * username, and one asks each temporal entity to manage its effective dates. The generic overloads
 * select entries by the key type of the base class, while the plain ones cover only the
 * non-generic base classes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Portal.Shared.Core.Enums;
using Portal.Shared.Core.Extensions;
using Portal.Shared.Core.Interfaces;
using Portal.Shared.Core.Models;

namespace Portal.Shared.Data
{
    public static class Helpers
    {
        public static EntityState ConvertState(ObjectState objectState)
        {
            switch (objectState)
            {
                case ObjectState.Added:
                    return EntityState.Added;
                case ObjectState.Modified:
                    return EntityState.Modified;
                case ObjectState.Deleted:
                    return EntityState.Deleted;
                // Any other ObjectState value, such as Unchanged, maps to Unchanged.
                default:
                    return EntityState.Unchanged;
            }
        }
        /// <summary>
        /// Entries&lt;IStateful&gt;() runs change detection first when automatic detection is on.
        /// An entity that EF sees as Modified but whose ObjectState says Unchanged is reset to
        /// Unchanged, so its edits are not saved.
        /// </summary>
        public static void ApplyStateChanges(this DbContext context)
        {
            foreach (EntityEntry<IStateful> entry in context.ChangeTracker.Entries<IStateful>())
            {
                IStateful stateInfo = entry.Entity;
                EntityState newState = ConvertState(stateInfo.ObjectState);
                if (entry.State != newState)
                {
                    entry.State = newState;
                }
            }
        }
        public static void PopulateMetadata(this DbContext context, string username)
        {
            foreach (EntityEntry<BaseEntity> item in context.ChangeTracker.Entries<BaseEntity>())
            {
                BaseEntity model = item.Entity;
                model.PopulateMetadata(username);
            }
        }
        /// <summary>
        /// This overload picks entries by BaseEntity&lt;TKey&gt;, so a context holding entities
        /// with other key types has to call it with the matching TKey.
        /// </summary>
        public static void PopulateMetadata<TKey>(this DbContext context, string username) where TKey : System.IEquatable<TKey>
        {
            foreach (var item in context.ChangeTracker.Entries<BaseEntity<TKey>>())
            {
                BaseEntity<TKey> model = item.Entity;
                model.PopulateMetadata(username);
            }
        }
        public static void ManageEffectiveDates(this DbContext context)
        {

            foreach (EntityEntry<BaseTemporalEntity> effectiveModel in context.ChangeTracker.Entries<BaseTemporalEntity>())
            {
                BaseTemporalEntity model = effectiveModel.Entity;
                model.ManageEffectiveDates();
            }
        }
        public static void ManageEffectiveDates<TKey>(this DbContext context) where TKey : System.IEquatable<TKey>
        {
            foreach (EntityEntry<BaseTemporalEntity<TKey>> effectiveModel in context.ChangeTracker.Entries<BaseTemporalEntity<TKey>>())
            {
                BaseTemporalEntity<TKey> model = effectiveModel.Entity;
                model.ManageEffectiveDates();
            }
        }
    }
}
