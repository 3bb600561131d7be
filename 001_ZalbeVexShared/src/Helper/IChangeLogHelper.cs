using System.Collections.Generic;
using System.Threading.Tasks;
using Portal.Gateways.Users.Core.Models;
using Portal.Presentation.Users.Business.Services;

namespace ZalbeVex.Shared.Helper
{
    /// <summary>
    /// Lists what changed between the stored and the edited record, with code ids shown by title.
    /// </summary>
    public interface IChangeLogHelper : ICodesService
    {
        Task<List<ChangeLog>> GetChanges(object oldEntry, object newEntry, List<string> IgnoreList = null);
    }
}
