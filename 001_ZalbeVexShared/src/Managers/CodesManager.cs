using Portal.Presentation.Users.Business.Services;
using Portal.Shared.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalbeVex.Shared.Managers
{
    /// <summary>
    /// Forwards the code lookups to the codes service. GetByCategories keeps each answer, so a
    /// caller that allows it gets the same categories again without a new request.
    /// </summary>
    public class CodesManager : ICodesManager
    {
        private readonly ICodesService _codesService;
        private readonly Dictionary<string, List<Code>> _cache = new Dictionary<string, List<Code>>();

        public CodesManager(ICodesService codesService)
        {
            _codesService = codesService;
        }

        public async Task<List<Summary>> GetAllCategories()
        {
            return await _codesService.GetAllCategories();
        }

        public async Task<List<Code>> GetByCategories(List<string> categories, bool activeOnly = true, bool useCacheIfAvailable = false)
        {
            var key = string.Join("|", categories) + "|" + activeOnly;
            if (useCacheIfAvailable && _cache.TryGetValue(key, out var cached))
                return cached;
            var codes = await _codesService.GetByCategories(categories, activeOnly);
            _cache[key] = codes;
            return codes;
        }

        public async Task<List<Code>> GetByCategory(string name)
        {
            return await _codesService.GetByCategory(name);
        }
    }
}
