/*
 * Builds new attribute entities from a type code plus either a value code or free text. Each one
 * gets Created, CreatedBy, Modified and ModifiedBy from the local time and the given user name.
 * The one-type-parameter overloads fix the key type to int and forward to the two-parameter
 * versions, which do the work. NextId is an extension on such an entity that feeds an index into a
 * TypeSwitch chain keyed on int, Guid and string.
 */
namespace Portal.Shared.Core.Helpers
{
    using Portal.Shared.Core.Interfaces;

    using System;
    using Portal.Shared.Core;
    using Portal.Shared.Core.Enums;
    public static class AttributeFactory
    {
        public static T GetAttribute<T>(Guid typeCodeId, Guid valueCodeId, string username) where T : IAttribute, IEntity, new()
        {
            // Forwards with int as the key type; the generic overload below builds the code-valued
            // entity.
            return GetAttribute<T, int>(typeCodeId, valueCodeId, username);
        }

        public static T GetAttribute<T, TKey>(Guid typeCodeId, Guid valueCodeId, string username) where T : IAttribute<TKey>
                                                          , IEntity<TKey>
                                                          , new()
            where TKey : IEquatable<TKey>

        {
            T entity = new T();
            entity.TypeCodeId = typeCodeId;
            entity.ValueCodeId = valueCodeId;
            // Created and Modified come from two separate DateTime.Now reads, so they can differ
            // by a few ticks; don't test them for equality.
            entity.Created = DateTime.Now;
            entity.CreatedBy = username;
            entity.Modified = DateTime.Now;
            entity.ModifiedBy = username;

            return entity;
        }

        public static T GetAttribute<T>(Guid typeCodeId, string value, string username) where T : IAttribute, IEntity, new()
        {
            return GetAttribute<T, int>(typeCodeId, value, username);
        }

        public static T GetAttribute<T, TKey>(Guid typeCodeId, string value, string username) where T : IAttribute<TKey>
                                                          , IEntity<TKey>, new()
            where TKey : IEquatable<TKey>
        {
            T entity = new T();
            entity.TypeCodeId = typeCodeId;
            // The text path sets Value and leaves ValueCodeId at its default, the mirror image of
            // the code-valued overload above.
            entity.Value = value;
            entity.Created = DateTime.Now;
            entity.CreatedBy = username;
            entity.Modified = DateTime.Now;
            entity.ModifiedBy = username;

            return entity;
        }

        public static void NextId<T, TKey>(this T attr, int index = 0) where T : IAttribute<TKey>
                                                          , IEntity<TKey>, new()
            where TKey : IEquatable<TKey>
        {
            new TypeSwitch()
                .Case((int x) => TypeHelpers.TrySetProperty(attr, "AttributeId", index--))
                .Case((Guid x) => TypeHelpers.TrySetProperty(attr, "AttributeId", Guid.Empty))
                .Case((string x) => TypeHelpers.TrySetProperty(attr, "AttributeId", Guid.Empty.ToString()));
        }
    }
}
