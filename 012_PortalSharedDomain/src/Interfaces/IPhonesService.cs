/*
 * Declares the phone service contract, mirroring the address one. It has List reads by all, id,
 * ids and entity, and IPagedList variants whose pageNumber defaults to 1. Save and Delete take the
 * acting username and report through SingleCommandResponse<TKey>.
 */
using System;
using System.Collections.Generic;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;

namespace Portal.Shared.Domain.Interfaces
{
    public interface IPhonesService<TKey> where TKey : IEquatable<TKey>
    {
        List<Phone<TKey>> GetAll();
        IPagedList<Phone<TKey>> GetAllPaged(int pageNumber = 1);
        Phone<TKey> GetById(TKey phoneId);
        List<Phone<TKey>> GetByIds(List<TKey> ids);
        IPagedList<Phone<TKey>> GetByIdsPaged(List<TKey> ids, int pageNumber = 1);
        List<Phone<TKey>> GetByEntity(TKey entityId);
        IPagedList<Phone<TKey>> GetByEntityPaged(int entityId, int pageNumber = 1);
        SingleCommandResponse<TKey> Save(Phone<TKey> model, string username);
        SingleCommandResponse<TKey> Delete(TKey phoneId, string username);
    }
}
