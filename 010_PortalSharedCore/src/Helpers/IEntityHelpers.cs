/*
 * Extension methods that read and write an entity's key through IEntity<TKey>.EntityId. Because
 * BaseEntity implements that member explicitly, these let callers reach the key without casting to
 * the interface.
 */
namespace Portal.Shared.Core.Helpers
{
    using Portal.Shared.Core.Interfaces;

    using System;

    public static class IEntityHelpers
    {
        public static TKey GetEntityId<TKey>(this IEntity<TKey> entity)
            where TKey : IEquatable<TKey>
        {
            return entity.EntityId;
        }

        public static void SetEntityId<TKey>(this IEntity<TKey> entity, TKey id)
            where TKey : IEquatable<TKey>
        {
            entity.EntityId = id;
        }
    }
}
