/*
 * Lets pages read codes by one category, by several categories or as summaries of all categories;
 * with useCacheIfAvailable true, CodesManager may answer a repeated request from memory.
 */
using Portal.Shared.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalbeVex.Shared.Managers
{
    /// <summary>
    /// The code lookups the pages make.
    /// </summary>
    public interface ICodesManager
    {
        Task<List<Summary>> GetAllCategories();
        Task<List<Code>> GetByCategories(List<string> categories, bool activeOnly = true, bool useCacheIfAvailable = false);
        Task<List<Code>> GetByCategory(string name);
    }
}
