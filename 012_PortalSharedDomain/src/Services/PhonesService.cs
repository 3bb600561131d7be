/*
 * Generic service for phone records keyed by TKey, backed by one phone repository and the unit of
 * work from BaseService. Queries filter with a predicate and return a list or a PageSize page.
 * Writes set the object state and attach the entity, then run ApplyStateChanges, PopulateMetadata
 * and Commit in that order. Any exception comes back inside a SingleCommandResponse instead of
 * being thrown. Subclasses define the lookup by owning entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Portal.Shared.Core.Helpers;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using Portal.Shared.Data.Interfaces;
using Portal.Shared.Domain.Extentions;
using Portal.Shared.Domain.Interfaces;

namespace Portal.Shared.Domain.Services
{
    public abstract class PhonesService<TKey> : BaseService, IPhonesService<TKey>
      where TKey : IEquatable<TKey>

    {
        private readonly IRepository<Phone<TKey>> _phoneRepository;

        public PhonesService(IServiceDependencies sd, IRepository<Phone<TKey>> phoneRepository) : base(sd)
        {
            _phoneRepository = phoneRepository;
        }

        public List<Phone<TKey>> GetAll()
        {
            return _phoneRepository.Get(v => true).OrderBy(v => v.PhoneId).ToList();
        }

        public IPagedList<Phone<TKey>> GetAllPaged(int pageNumber = 1)
        {
            // Sorting by PhoneId before paging keeps page contents consistent from one call to the
            // next.
            return _phoneRepository.Get(v => true).OrderBy(v => v.PhoneId).ToPagedList(pageNumber, PageSize);
        }

        public Phone<TKey> GetById(TKey phoneId)
        {
            // TKey is only constrained to IEquatable, so matching uses Equals rather than ==.
            return _phoneRepository.SingleOrDefault(c => c.PhoneId.Equals(phoneId));
        }

        public List<Phone<TKey>> GetByIds(List<TKey> ids)
        {
            // An empty ids list returns no phones; no ordering is applied.
            return _phoneRepository.Get(l => ids.Contains(l.PhoneId)).ToList();
        }

        public IPagedList<Phone<TKey>> GetByIdsPaged(List<TKey> ids, int pageNumber = 1)
        {
            // Without an OrderBy, pages follow whatever order the repository yields.
            return _phoneRepository.Get(l => ids.Contains(l.PhoneId)).ToPagedList(pageNumber, PageSize);
        }

        public abstract List<Phone<TKey>> GetByEntity(TKey entityId);

        public abstract IPagedList<Phone<TKey>> GetByEntityPaged(int entityId, int pageNumber = 1);

        public SingleCommandResponse<TKey> Save(Phone<TKey> model, string username)
        {
            try
            {
                model.SetObjectState<Phone<TKey>, TKey>(username, true);

                _phoneRepository.Attach(model);

                // Commit comes after the states are applied and the username metadata is filled,
                // so all of it is saved in one step.
                UOW.ApplyStateChanges();
                UOW.PopulateMetadata(username);
                UOW.Commit();
                // PhoneId is read after Commit, so a key set during saving is what gets returned.
                return new SingleCommandResponse<TKey>(true, model.PhoneId);
            }
            catch(Exception ex)
            {
                return new SingleCommandResponse<TKey>(ex);
            }
        }

        public SingleCommandResponse<TKey> Delete(TKey phoneId, string username)
        {
            try
            {
                // When no phone matches, phone is null, the assignment below throws, and the catch
                // reports it as a failed response.
                var phone = _phoneRepository.SingleOrDefault(x => x.PhoneId.Equals(phoneId));
                // The Deleted state is what ApplyStateChanges reads to remove the row.
                phone.ObjectState = Core.Enums.ObjectState.Deleted;

                _phoneRepository.Attach(phone);
                _phoneRepository.Delete(phone);
                UOW.ApplyStateChanges();
                UOW.PopulateMetadata(username);
                UOW.Commit();
                return new SingleCommandResponse<TKey>(true, phoneId);
            }
            catch(Exception ex)
            {
                return new SingleCommandResponse<TKey>(ex);
            }
        }
    }
}
