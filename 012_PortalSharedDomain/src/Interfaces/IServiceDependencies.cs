using Portal.Shared.Data.Interfaces;

namespace Portal.Shared.Domain.Interfaces
{
    /// <summary>
    /// What every domain service is built from: the page size and the unit of work.
    /// </summary>
    public interface IServiceDependencies
    {
        int PageSize { get; }
        IUnitOfWork UOW { get; }
    }
}
