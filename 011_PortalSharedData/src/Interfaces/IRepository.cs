/*
 * Declares the contract for one entity set: a composable IQueryable and reads by predicate, each
 * read offered plain and as a WithTracking variant. Most reads have an overload taking include
 * path selectors. Attach, Add and Delete each accept one entity or a sequence, and Delete also
 * accepts a bare key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Portal.Shared.Data.Interfaces
{
    /// <summary>
    /// Query and change operations over one entity set.
    /// </summary>
    public interface IRepository<TEntity> where TEntity : class
    {
        IQueryable<TEntity> Query();
        IEnumerable<TEntity> GetAll();
        /// <summary>
        /// includePaths is params, so selectors are written inline and may be omitted altogether.
        /// </summary>
        IEnumerable<TEntity> GetAll(params Expression<Func<TEntity, object>>[] includePaths);
        TEntity SingleOrDefault(Expression<Func<TEntity, bool>> predicate);
        TEntity SingleOrDefault(Expression<Func<TEntity, bool>> predicate, params Expression<Func<TEntity, object>>[] includePaths);
        TEntity SingleOrDefaultWithTracking(Expression<Func<TEntity, bool>> predicate);
        TEntity SingleOrDefaultWithTracking(Expression<Func<TEntity, bool>> predicate, params Expression<Func<TEntity, object>>[] includePaths);
        IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> predicate);
        IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> predicate, params Expression<Func<TEntity, object>>[] includePaths);
        IEnumerable<TEntity> GetWithTracking(Expression<Func<TEntity, bool>> predicate);
        IEnumerable<TEntity> GetWithTracking(Expression<Func<TEntity, bool>> predicate, params Expression<Func<TEntity, object>>[] includePaths);
        void Attach(TEntity entityToUpdate);
        void Attach(IEnumerable<TEntity> entities);
        void Add(TEntity entity);
        void Add(IEnumerable<TEntity> entities);
        void Delete(TEntity entity);
        /// <summary>
        /// The key is typed as object, so nothing checks at compile time that it matches the
        /// entity's key type.
        /// </summary>
        void Delete(object id);
        void Delete(IEnumerable<TEntity> entities);
    }
}
