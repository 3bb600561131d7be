using System;
using System.Collections.Generic;

using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Portal.Shared.Data.Interfaces
{
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// Provides access to Entry method of ChangeTracker for a specified entity.This method exists primarily for API consistency
        /// between objects.Usually this is the only way to obtain an EntityEntry(aside from the Entries methods) as
        /// instances of EntityEntry cannot be constructed directly by application code.
        /// </summary>
        /// <param name="entity">The entity for which to get information.</param>
        /// <returns>An object exposing metadata about the tracking state of the entity.</returns>
        EntityEntry GetEntry<T>(T entity) where T : class;

        /// <summary>
        /// Creates a Microsoft.EntityFrameworkCore.DbSet{TEntity} that can be used to query and save instances of TEntity
        /// </summary>
        /// <returns>A set for the given entity type.</returns>
        DbSet<TEntity> GetDbSet<TEntity>() where TEntity : class;


        /// <summary>
        /// Turning change detection off requires the caller to turn it back on before relying on
        /// tracked changes.
        /// </summary>
        void AutoDetectChangesEnabled(bool enabled);


        /// <summary>
        /// These three steps take part in the commit pipeline; PopulateMetadata takes the username
        /// that is recorded on the changed entities.
        /// </summary>
        void ApplyStateChanges();
        void PopulateMetadata(string username);
        void ManageEffectiveDates();
       


        /// <summary>
        /// Mirrors IContext so callers holding only the unit of work can run stored procedures.
        /// </summary>
        object ExecuteProcedure(string procName, Dictionary<string, object> paramDictionary);
        Task<object> ExecuteProcedureAsync(string procName, Dictionary<string, object> paramDictionary);


        /// <summary>
        /// Saves all changes made in this context to the underlying database.
        /// </summary>
        /// <returns>The number of state entries written to the underlying database.</returns>
        int Commit();

        /// <summary>
        /// Saves all changes made in this context to the underlying database.
        /// </summary>
        /// <param name="username">The username of the person doing the commit.</param>
        /// <returns>The number of state entries written to the underlying database.</returns>
        int Commit(string username);

        /// <summary>
        /// Asynchronously saves all changes made in this context to the underlying database.
        /// </summary>
        /// <returns>A task that represents the asynchronous save operation. The task result contains the number of
        /// state entities written to database.
        /// </returns>
        Task<int> CommitAsync();

        /// <summary>
        /// Asynchronously saves all changes made in this context to the underlying database.
        /// </summary>
        /// <param name="username">The username of the person doing the commit.</param>
        /// <returns>A task that represents the asynchronous save operation. The task result contains the number of
        /// state entities written to database.
        /// </returns>
        Task<int> CommitAsync(string username);


        /// <summary>
        /// Detached entities are no longer tracked, so later changes to them are not saved by
        /// Commit.
        /// </summary>
        void Detach<T>(T entity);
        /// <summary>
        /// Clears all tracking; pending unsaved changes are dropped from this unit of work.
        /// </summary>
        void DetachAll();

        /// <summary>
        /// Marks every entity in the sequence for deletion; nothing is removed from the database
        /// until Commit.
        /// </summary>
        void RemoveRange<T>(IEnumerable<T> entities) where T : class;

        

    }
}
