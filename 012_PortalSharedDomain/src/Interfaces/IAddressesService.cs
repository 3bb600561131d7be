/*
 * Declares the address service contract for key type TKey. Unpaged reads return List; the Paged
 * variants return IPagedList, with pageNumber defaulting to 1. Save and Delete take the acting
 * username and return a SingleCommandResponse<TKey>.
 */
using System;
using System.Collections.Generic;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;

namespace Portal.Shared.Domain.Interfaces
{
    public interface IAddressesService<TKey> where TKey : IEquatable<TKey>
    {
        List<Address<TKey>> GetAll();
        IPagedList<Address<TKey>> GetAllPaged(int pageNumber = 1);
        Address<TKey> GetById(TKey addressId);
        List<Address<TKey>> GetByIds(List<TKey> ids);
        IPagedList<Address<TKey>> GetByIdsPaged(List<TKey> ids, int pageNumber = 1);
        List<Address<TKey>> GetByEntity(TKey entityId);
        IPagedList<Address<TKey>> GetByEntityPaged(int entityId, int pageNumber = 1);
        SingleCommandResponse<TKey> Save(Address<TKey> model, string username);
        SingleCommandResponse<TKey> Delete(TKey addressId, string username);
    }
}
