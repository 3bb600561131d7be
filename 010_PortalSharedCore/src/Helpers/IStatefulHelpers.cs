/*
 * Works out change-tracking state and metadata for an entity and, by reflection, for the objects
 * it holds. SetObjectState infers Added or Modified for an Unchanged entity from its key, then
 * hands off to SetObjectMetadata. That method populates metadata and walks every property: single
 * child entities recurse through SetObjectState, stateful non-entity objects copy the parent's
 * state, and collection items are handled one by one. A thread-static set of entities currently
 * being walked keeps back-references from looping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Portal.Shared.Core.Enums;
using Portal.Shared.Core.Interfaces;
using Portal.Shared.Core.Models;

namespace Portal.Shared.Core.Helpers
{
    /// <summary>
    /// Extensions for Objects that manage IStateful values
    /// </summary>
    public static class IStatefulHelpers
    {
        /// <summary>
        /// The entities whose graph is being walked on this thread, so a child's navigation back
        /// to its parent does not walk the parent again.
        /// </summary>
        [ThreadStatic]
        private static HashSet<object> graphWalk;

        /// <summary>
        /// Set the ObjectState of an Object/Entity
        /// </summary>
        public static void SetObjectState<T>(this T entity, string username, bool applyToGraph = true) where T : BaseEntity<int>
        {
            // Shortcut for int-keyed entities; forwards with TKey fixed to int.
            IStatefulHelpers.SetObjectState<T, int>(entity, username, applyToGraph);
        }

        /// <summary>
        /// Set the ObjectState of an Object/Entity
        /// </summary>
        public static void SetObjectState<T, TKey>(this T entity, string username, bool applyToGraph = true) where T : BaseEntity<TKey> where TKey : IEquatable<TKey>
        {
            // Only Unchanged entities get a state worked out from their key; Added, Modified and
            // Deleted are kept.
            if (entity.ObjectState == ObjectState.Unchanged)
            {
                TKey entityId = IEntityHelpers.GetEntityId<TKey>((IEntity<TKey>) entity);
                // Int and other IConvertible keys are read as Int32, where 0 or less means Added,
                // e.g. 0 gives Added and 42 gives Modified. Guid is not IConvertible, so Guid keys
                // fall to the next branch, where Guid.Empty means Added.
                if (entityId is IConvertible)
                {
                    int id = ((IConvertible) entityId).ToInt32(new System.Globalization.NumberFormatInfo());
                    entity.ObjectState = id > 0 ? ObjectState.Modified : ObjectState.Added;
                }
                else if (entityId is IEquatable<Guid>)
                {
                    entity.ObjectState = object.Equals(entityId, Guid.Empty) ? ObjectState.Added : ObjectState.Modified;
                }
                else
                {
                    // Any other key type counts as new only when the key is null.
                    entity.ObjectState = entityId != null ? ObjectState.Modified : ObjectState.Added;
                }
            }
            // Metadata and graph handling run whether or not the state was changed above.
            IStatefulHelpers.SetObjectMetadata<T, TKey>(entity, username, applyToGraph);
        }

        /// <summary>
        /// Trigger an Object to populate metadata properties and update the
        /// metadata for any child/dependent Objects
        /// </summary>
        public static void SetObjectMetadata<T>(this T entity, string username, bool applyToGraph = true) where T : BaseEntity<int>
        {
            IStatefulHelpers.SetObjectMetadata<T, int>(entity, username, applyToGraph);
        }

        /// <summary>
        /// Trigger an Object to populate metadata properties and update the
        /// metadata for any child/dependent Objects
        /// </summary>
        public static void SetObjectMetadata<T, TKey>(this T entity, string username, bool applyToGraph = true) where T : BaseEntity<TKey> where TKey : IEquatable<TKey>
        {
            // Unchanged and Deleted entities keep their metadata as it was.
            if (entity.ObjectState == ObjectState.Added || entity.ObjectState == ObjectState.Modified)
                entity.PopulateMetadata(username);
            if (!applyToGraph)
                return;
            // Created lazily per thread; reference equality keeps entities with overridden Equals
            // apart, so two equal but distinct objects are both walked.
            graphWalk = graphWalk ?? new HashSet<object>(ReferenceEqualityComparer.Instance);
            // An entity already on this thread's walk is skipped, which stops a child's
            // back-reference to its parent from looping forever.
            if (!graphWalk.Add(entity))
                return;
            // GetRuntimeProperties also returns inherited and non-public properties, so those are
            // visited too.
            foreach (PropertyInfo property in entity.GetType().GetRuntimeProperties())
            {
                // Each property is handled in its own try, so a failure skips only the rest of
                // that property.
                try
                {
                    object obj = property.GetValue(entity);
                    Type propertyType = property.PropertyType;
                    if (obj != null || obj is IEquatable<Guid> && !object.Equals(obj, Guid.Empty))
                    {
                        if (!(obj is IEnumerable))
                        {
                            // Single child entities recurse through SetObjectState, so their own
                            // properties are walked too; graphWalk stops the walk coming back to
                            // this entity.
                            if (IStatefulHelpers.IsStatefulObject(obj))
                            {
                                // A child entity gets its own state worked out from its key, int
                                // or Guid, and always recurses into its own graph.
                                if (obj is BaseEntity<Guid>)
                                    IStatefulHelpers.SetObjectState<BaseEntity<Guid>, Guid>((BaseEntity<Guid>) obj, username, true);
                                else
                                    IStatefulHelpers.SetObjectState<BaseEntity>((BaseEntity) obj, username, true);
                            }
                            else if (IStatefulHelpers.IsStatefulButNotEntityObject(obj))
                            {
                                (obj as BaseObject).ObjectState = entity.ObjectState;
                            }
                            if (propertyType.GetTypeInfo().IsGenericType)
                            {
                                Type type = propertyType.GetGenericArguments()[0];
                                if (type.GetTypeInfo().IsValueType || type == typeof (string))
                                    continue;
                            }
                        }
                        else
                        {
                            // Non-generic collections such as arrays land here, and so do string
                            // properties, since string is IEnumerable; characters match neither
                            // test below, so nothing changes for them.
                            if (!propertyType.GetTypeInfo().IsGenericType)
                            {
                                IEnumerator enumerator = (obj as IEnumerable).GetEnumerator();
                                while (enumerator.MoveNext())
                                {
                                    object current = enumerator.Current;
                                    // Stateful non-entity items copy the parent's state; entity
                                    // items recurse as single children do.
                                    if (IStatefulHelpers.IsStatefulButNotEntityObject(current))
                                    {
                                        (current as BaseObject).ObjectState = entity.ObjectState;
                                    }
                                    else if (IStatefulHelpers.IsStatefulObject(current))
                                    {
                                        IStatefulHelpers.SetObjectState<BaseEntity>((BaseEntity) current, username, applyToGraph);
                                    }
                                }
                            }
                            else if (propertyType.GetTypeInfo().IsGenericType && propertyType.GetGenericTypeDefinition().GetInterfaces().Contains<Type>(typeof (IEnumerable)))
                            {
                                // Collections of value types or strings, e.g. List<int>, hold
                                // nothing stateful and are skipped.
                                Type type = propertyType.GetGenericArguments()[0];
                                if (type.GetTypeInfo().IsValueType || type == typeof (string))
                                    continue;
                                // Entity items here get a state from their key and their metadata
                                // populated, whatever state they held before, but their own
                                // properties are not walked.
                                foreach (object item in obj as IEnumerable)
                                {
                                    // Guid-keyed items: Guid.Empty gives Added, any other Guid
                                    // gives Modified.
                                    if (IStatefulHelpers.IsStatefulObject(item) && item is IEntity<Guid>)
                                    {
                                        Guid entityId = IEntityHelpers.GetEntityId<Guid>(item as BaseEntity<Guid>);
                                        (item as BaseEntity<Guid>).ObjectState = object.Equals(entityId, Guid.Empty) ? ObjectState.Added : ObjectState.Modified;
                                        (item as BaseEntity<Guid>).PopulateMetadata(username);
                                    }
                                    else if (IStatefulHelpers.IsStatefulButNotEntityObject(item))
                                    {
                                        (item as BaseObject).ObjectState = entity.ObjectState;
                                    }
                                    else if (IStatefulHelpers.IsStatefulObject(item) && !(item is IEntity<Guid>))
                                    {
                                        // Int-keyed entity items get their state from their own
                                        // id, like the Guid-keyed ones above.
                                        int id = IEntityHelpers.GetEntityId<int>((IEntity) item);
                                        (item as BaseEntity).ObjectState = id > 0 ? ObjectState.Modified : ObjectState.Added;
                                        (item as BaseEntity).PopulateMetadata(username);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is only written to the console; the walk continues with the
                    // next property.
                    Console.WriteLine(ex.ToString());
                }
            }
            // Taking the entity off the walk on the way out lets a later call, or another branch
            // of this one, visit it again.
            graphWalk.Remove(entity);
        }

        /// <summary>
        /// A collection counts as stateful when at least one element implements IStateful.
        /// </summary>
        private static bool IsStateful(object value)
        {
            if (value is IEnumerable)
                return (value as IEnumerable).OfType<IStateful>().Count<IStateful>() > 0;
            return value is IStateful;
        }

        /// <summary>
        /// A collection counts as an entity when any element is an int- or Guid-keyed IEntity; a
        /// single value counts when it is either itself.
        /// </summary>
        private static bool IsEntity(object value)
        {
            if (value is IEnumerable)
                return (value as IEnumerable).OfType<IEntity<Guid>>().Count<IEntity<Guid>>() > 0 || (value as IEnumerable).OfType<IEntity>().Count<IEntity>() > 0;
            if (!(value is IEntity))
                return value is IEntity<Guid>;
            return true;
        }

        /// <summary>
        /// Values that are both an entity and stateful.
        /// </summary>
        private static bool IsStatefulObject(object value)
        {
            if (IStatefulHelpers.IsEntity(value))
                return IStatefulHelpers.IsStateful(value);
            return false;
        }

        /// <summary>
        /// Stateful values that are not entities; the walk treats these as BaseObject.
        /// </summary>
        private static bool IsStatefulButNotEntityObject(object value)
        {
            if (IStatefulHelpers.IsStateful(value))
                return !IStatefulHelpers.IsEntity(value);
            return false;
        }
    }
}
