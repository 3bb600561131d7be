/*
 * Wraps one DbContext that it owns and disposes, giving repositories their sets through GetDbSet
 * and exposing save, change-tracking and stored-procedure operations on it. The pre-save steps
 * ApplyStateChanges, PopulateMetadata and ManageEffectiveDates are separate calls, which leaves it
 * to a subclass's Commit(username) to run any of them before the plain Commit saves.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Portal.Shared.Data.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Portal.Shared.Data
{
    public abstract class UnitOfWork : IUnitOfWork, IDisposable
    {
        private readonly DbContext context;
        protected UnitOfWork(DbContext context)
        {
            this.context = context;
        }
        public abstract int Commit(string username);
        public EntityEntry GetEntry<T>(T entity) where T : class
        {
            return context.Entry(entity);
        }
        public abstract Task<int> CommitAsync(string username);

        public DbSet<TEntity> GetDbSet<TEntity>() where TEntity : class
        {
            return context.Set<TEntity>();
        }

        /// <summary>
        /// Saves without running the pre-save helpers, so audit fields and the ObjectState mapping
        /// apply only if those helpers were called beforehand.
        /// </summary>
        public int Commit()
        {
            return context.SaveChanges();
        }

        public Task<int> CommitAsync()
        {
            return context.SaveChangesAsync();
        }

        public void Dispose()
        {
            context.Dispose();
        }

        public void ApplyStateChanges()
        {
            context.ApplyStateChanges();
        }

        /// <summary>
        /// Uses the non-generic helper, so only BaseEntity entries are stamped; entities with other
        /// key types need the generic helper on the context.
        /// </summary>
        public void PopulateMetadata(string username)
        {
            context.PopulateMetadata(username);
        }

        public void ManageEffectiveDates()
        {
            context.ManageEffectiveDates();
        }

        public void AutoDetectChangesEnabled(bool enabled)
        {
            context.ChangeTracker.AutoDetectChangesEnabled = enabled;
        }

        /// <summary>
        /// Casts the context to IContext, so a context that does not implement it throws
        /// InvalidCastException here and in ExecuteProcedure.
        /// </summary>
        public void Detach<T>(T entity)
        {
            ((IContext)context).Detach(entity);
        }

        /// <summary>
        /// Marks every tracked entry Detached, so later saves ignore all changes staged earlier.
        /// </summary>
        public void DetachAll()
        {
            foreach (EntityEntry dbEntityEntry in context.ChangeTracker.Entries())
            {
                if (dbEntityEntry.Entity != null)
                {
                    dbEntityEntry.State = EntityState.Detached;
                }
            }
        }

        public object ExecuteProcedure(string procName, Dictionary<string, object> paramDictionary)
        {
            return ((IContext)context).ExecuteProcedure(procName, paramDictionary);
        }

        public async Task<object> ExecuteProcedureAsync(string procName, Dictionary<string, object> paramDictionary)
        {
            return await ((IContext)context).ExecuteProcedureAsync(procName, paramDictionary);
        }

        public void RemoveRange<T>(IEnumerable<T> entities) where T : class
        {
            var dbSet = context.Set<T>();
            dbSet.RemoveRange(entities);
        }
    }
}
