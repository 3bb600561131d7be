/*
 * Declares what every domain service exposes: its page size, its unit of work, and calls that
 * apply state changes and commit.
 */
using Portal.Shared.Data.Interfaces;

namespace Portal.Shared.Domain.Interfaces
{
    public interface IBaseService
    {
        int PageSize { get; set; }
        IUnitOfWork UOW { get; set; }
        void ApplyStateChanges();
        void Commit();
    }
}
