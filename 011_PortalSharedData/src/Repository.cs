/*
 * Generic repository over one entity set, meant to be subclassed. The constructor only checks that
 * a unit of work was given, and the subclass must then call SetDbSet before any other member,
 * since every query and write goes through that set. Read methods come in untracked and tracked
 * pairs, optionally adding Include paths. Write methods stage adds, attaches and removals on the
 * set, which take effect only when the owning context saves.
 */
using Portal.Shared.Data.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore;

namespace Portal.Shared.Data
{
    public abstract class Repository<TEntity> : IRepository<TEntity> where TEntity : class
    {
        /// <summary>
        /// This stays null until SetDbSet is called, and members used before that throw a
        /// NullReferenceException.
        /// </summary>
        private DbSet<TEntity> _dbSet;
        /// <summary>
        /// Throws if unitOfWork is null but keeps no reference to it, so the set has to arrive
        /// through SetDbSet, for example from UnitOfWork.GetDbSet.
        /// </summary>
        public Repository(IUnitOfWork unitOfWork)
        {
            IUnitOfWork _unitOfWork = unitOfWork;
            if (_unitOfWork == null)
                throw new Exception("Must be UnitOfWork");
        }

        protected internal void SetDbSet(DbSet<TEntity> dbSet)
        {
            _dbSet = dbSet;
        }

        public IQueryable<TEntity> Query()
        {
            return _dbSet.AsQueryable();
        }

        /// <summary>
        /// Returns a deferred, untracked query, so each enumeration goes back to the database.
        /// </summary>
        public virtual IEnumerable<TEntity> GetAll()
        {
            return _dbSet.AsNoTracking().AsEnumerable();
        }
        public virtual IEnumerable<TEntity> GetAll(params Expression<Func<TEntity, object>>[] includePaths)
        {
            // Folds the include paths onto the untracked set, so two paths a and b give
            // AsNoTracking().Include(a).Include(b); an empty array gives the same query as
            // GetAll().
            IQueryable<TEntity> current = includePaths
                .Aggregate<Expression<Func<TEntity, object>>, IQueryable<TEntity>>(_dbSet.AsNoTracking().AsQueryable(),
                    (current1, path) => current1.Include(path));
            return current.AsEnumerable<TEntity>();
        }
        public TEntity SingleOrDefault(Expression<Func<TEntity, bool>> predicate)
        {
            // Returns null when nothing matches and throws InvalidOperationException when more
            // than one row does.
            return _dbSet.AsNoTracking().Where(predicate).SingleOrDefault();
        }
        /// <summary>
        /// The result is tracked, so changes made to it are saved on the next commit.
        /// </summary>
        public TEntity SingleOrDefaultWithTracking(Expression<Func<TEntity, bool>> predicate)
        {
            return _dbSet.Where(predicate).SingleOrDefault();
        }
        public TEntity SingleOrDefault(Expression<Func<TEntity, bool>> predicate,
            params Expression<Func<TEntity, object>>[] includePaths)
        {
            IQueryable<TEntity> current = _dbSet.AsNoTracking().Where<TEntity>(predicate);
            current = includePaths.Aggregate<Expression<Func<TEntity, object>>, IQueryable<TEntity>>(current,
                ((current2, path) => current2.Include(path)));
            return current.SingleOrDefault<TEntity>();
        }

        public TEntity SingleOrDefaultWithTracking(Expression<Func<TEntity, bool>> predicate,
            params Expression<Func<TEntity, object>>[] includePaths)
        {
            IQueryable<TEntity> current = _dbSet.Where<TEntity>(predicate);
            current = includePaths.Aggregate<Expression<Func<TEntity, object>>, IQueryable<TEntity>>(current,
                ((current2, path) => current2.Include(path)));
            return current.SingleOrDefault<TEntity>();
        }
        public IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> predicate)
        {
            // The query is still deferred, and LINQ applied to the returned IEnumerable runs in
            // memory after the rows are read, not in SQL.
            return _dbSet.AsNoTracking().Where(predicate);
        }
        public IEnumerable<TEntity> GetWithTracking(Expression<Func<TEntity, bool>> predicate)
        {
            return _dbSet.Where(predicate);
        }

        public IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> predicate,
            params Expression<Func<TEntity, object>>[] includePaths)
        {
            return includePaths.Aggregate<Expression<Func<TEntity, object>>, IQueryable<TEntity>>(
                    _dbSet.AsNoTracking().Where(predicate),
                    (current, path) => current.Include(path))
                .AsEnumerable<TEntity>();
        }

        public IEnumerable<TEntity> GetWithTracking(Expression<Func<TEntity, bool>> predicate,
            params Expression<Func<TEntity, object>>[] includePaths)
        {
            return includePaths.Aggregate<Expression<Func<TEntity, object>>, IQueryable<TEntity>>(
                    _dbSet.Where(predicate), (current, path) => current.Include(path))
                .AsEnumerable<TEntity>();
        }

        public void Attach(TEntity entityToUpdate)
        {
            _dbSet.Attach(entityToUpdate);
        }

        public void Attach(IEnumerable<TEntity> entities)
        {
            _dbSet.AttachRange(entities);
        }

        public void Delete(TEntity entity)
        {
            _dbSet.Remove(entity);
        }
        public void Add(TEntity entity)
        {
            _dbSet.Add(entity);
        }
        public void Add(IEnumerable<TEntity> entities)
        {
            _dbSet.AddRange(entities);
        }

        public void Delete(object id)
        {
            // Find looks at tracked entities before querying; with no match it returns null, and
            // Remove then throws ArgumentNullException.
            TEntity entity = _dbSet.Find(new object[] { id });
            Delete(entity);
        }

        public void Delete(IEnumerable<TEntity> entities)
        {
            _dbSet.RemoveRange(entities);
        }
    }
}
