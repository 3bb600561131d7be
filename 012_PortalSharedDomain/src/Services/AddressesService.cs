/*
 * Generic service for addresses keyed by TKey, working through one address repository and the unit
 * of work it inherits from BaseService. Reads pass a predicate to the repository and return either
 * a list or one page of PageSize items. Save and Delete set the entity's object state, attach it,
 * then apply state changes, fill metadata for the username and commit. Both return any exception
 * inside a SingleCommandResponse instead of throwing. Subclasses supply the lookup by owning
 * entity.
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
    public abstract class AddressesService<TKey> : BaseService, IAddressesService<TKey>
      where TKey : IEquatable<TKey>

    {
        private readonly IRepository<Address<TKey>> _addressRepository;

        public AddressesService(IServiceDependencies sd, IRepository<Address<TKey>> addressRepository) : base(sd)
        {
            _addressRepository = addressRepository;
        }

        public List<Address<TKey>> GetAll()
        {
            return _addressRepository.Get(v => true).OrderBy(v => v.AddressId).ToList();
        }

        public IPagedList<Address<TKey>> GetAllPaged(int pageNumber = 1)
        {
            // Sorting before paging makes each page number map to the same slice of keys; the page
            // size is the value fixed at construction.
            return _addressRepository.Get(v => true).OrderBy(v => v.AddressId).ToPagedList(pageNumber, PageSize);
        }

        public Address<TKey> GetById(TKey addressId)
        {
            // Equals is used because TKey is only known to implement IEquatable, so == cannot be
            // applied to it.
            return _addressRepository.SingleOrDefault(c => c.AddressId.Equals(addressId));
        }

        public List<Address<TKey>> GetByIds(List<TKey> ids)
        {
            // An empty ids list matches nothing, and the result is not sorted.
            return _addressRepository.Get(l => ids.Contains(l.AddressId)).ToList();
        }

        public IPagedList<Address<TKey>> GetByIdsPaged(List<TKey> ids, int pageNumber = 1)
        {
            // No OrderBy is applied here, so pages follow the repository's own order.
            return _addressRepository.Get(l => ids.Contains(l.AddressId)).ToPagedList(pageNumber, PageSize);
        }

        public abstract List<Address<TKey>> GetByEntity(TKey entityId);

        public abstract IPagedList<Address<TKey>> GetByEntityPaged(int entityId, int pageNumber = 1);

        public SingleCommandResponse<TKey> Save(Address<TKey> model, string username)
        {
            try
            {
                // Sets the object state before attaching, so ApplyStateChanges has a state to act
                // on.
                model.SetObjectState<Address<TKey>, TKey>(username, true);

                _addressRepository.Attach(model);

                UOW.ApplyStateChanges();
                UOW.PopulateMetadata(username);
                UOW.Commit();
                // The id is read after Commit, so the caller gets any key assigned while saving.
                return new SingleCommandResponse<TKey>(true, model.AddressId);
            }
            catch(Exception ex)
            {
                return new SingleCommandResponse<TKey>(ex);
            }
        }

        public SingleCommandResponse<TKey> Delete(TKey addressId, string username)
        {
            try
            {
                // If no address matches, address is null and the next line throws; the catch then
                // returns that as a failed response.
                var address = _addressRepository.SingleOrDefault(x => x.AddressId.Equals(addressId));
                // Marking the entity Deleted before attaching lets ApplyStateChanges treat it as a
                // removal.
                address.ObjectState = Core.Enums.ObjectState.Deleted;

                _addressRepository.Attach(address);
                _addressRepository.Delete(address);
                UOW.ApplyStateChanges();
                UOW.PopulateMetadata(username);
                UOW.Commit();
                return new SingleCommandResponse<TKey>(true, addressId);
            }
            catch(Exception ex)
            {
                return new SingleCommandResponse<TKey>(ex);
            }
        }

    }
}
