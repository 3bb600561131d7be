/*
 * Base for domain services: copies the page size and unit of work from the injected dependencies,
 * and passes apply-state and commit calls through to that unit of work.
 */
using Portal.Shared.Domain.Interfaces;
using Portal.Shared.Data.Interfaces;

namespace Portal.Shared.Domain.Services
{
    public class BaseService : IBaseService
    {
        private readonly int _pageSize;

        /// <summary>
        /// The setter's body is empty, so any assignment is ignored and PageSize keeps its
        /// constructed value.
        /// </summary>
        public int PageSize { get => _pageSize; set { } }
        public IUnitOfWork UOW { get; set; }

        public BaseService(IServiceDependencies serviceDependencies)
        {
            _pageSize = serviceDependencies.PageSize;
            UOW = serviceDependencies.UOW;
        }

        public void ApplyStateChanges()
        {
            UOW.ApplyStateChanges();
        }

        public void Commit()
        {
            UOW.Commit();
        }
    }
}
