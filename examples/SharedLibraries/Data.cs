// The data parts a caller of the shared libraries hands in: the context, the unit of work, the
// codes' repository and the services' dependencies.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Portal.Shared.Core.Models;
using Portal.Shared.Data;
using Portal.Shared.Data.Configurations;
using Portal.Shared.Data.Extensions;
using Portal.Shared.Data.Interfaces;
using Portal.Shared.Domain.Interfaces;
using Portal.Shared.Web.Managers;

namespace SharedLibraries
{
    /// <summary>
    /// The codes table (011's CodeConfiguration) on SQLite, over a connection the caller keeps open
    /// (an in-memory database lives as long as its connection).
    /// </summary>
    public class ExampleContext : BaseContext, IContext
    {
        private readonly SqliteConnection _connection;

        public ExampleContext(SqliteConnection connection)
        {
            _connection = connection;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite(_connection);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.AddConfiguration(new CodeConfiguration());
        }

        public void Detach(object entity)
        {
            Entry(entity).State = EntityState.Detached;
        }

        public object ExecuteProcedure(string procName, Dictionary<string, object> paramDictionary)
        {
            throw new NotSupportedException("SQLite has no stored procedures");
        }

        public Task<object> ExecuteProcedureAsync(string procName, Dictionary<string, object> paramDictionary)
        {
            throw new NotSupportedException("SQLite has no stored procedures");
        }
    }

    /// <summary>
    /// A user-aware commit applies the models' states, stamps the metadata and settles the
    /// effective dates before saving.
    /// </summary>
    public class ExampleUnitOfWork : UnitOfWork
    {
        public ExampleUnitOfWork(ExampleContext context) : base(context)
        {
        }

        public override int Commit(string username)
        {
            ApplyStateChanges();
            PopulateMetadata(username);
            ManageEffectiveDates();
            return Commit();
        }

        public override Task<int> CommitAsync(string username)
        {
            ApplyStateChanges();
            PopulateMetadata(username);
            ManageEffectiveDates();
            return CommitAsync();
        }
    }

    public class CodeRepository : Repository<Code>
    {
        public CodeRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            SetDbSet(unitOfWork.GetDbSet<Code>());
        }
    }

    /// <summary>
    /// The page size comes from the settings' AppSettings:PageSize.
    /// </summary>
    public class ServiceDependencies : IServiceDependencies
    {
        public ServiceDependencies(IUnitOfWork unitOfWork, IAppSettingsManager settings)
        {
            UOW = unitOfWork;
            PageSize = settings.GetPrimitive<int>("PageSize");
        }

        public int PageSize { get; }

        public IUnitOfWork UOW { get; }
    }
}
