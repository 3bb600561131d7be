/*
 * Service for Code entries, which are grouped by category and have a type, built on a Code
 * repository and the shared unit of work. GetByCategory and GetByCategoryAndTitle ignore case and
 * surrounding spaces when they match, while GetByCategories compares categories exactly. Save and
 * Delete write the exception to the console and rethrow it. AddCodes instead returns failures
 * inside a BatchCommandResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Portal.Shared.Core.Enums;
using Portal.Shared.Core.Helpers;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using Portal.Shared.Data.Interfaces;
using Portal.Shared.Domain.Interfaces;

namespace Portal.Shared.Domain.Services
{
    public class CodesService : BaseService, ICodesService
    {
        private readonly IRepository<Code> _codeRepository;

        public CodesService(IServiceDependencies sd, IRepository<Code> codeRepository) : base(sd)
        {
            _codeRepository = codeRepository;
        }

        public List<Summary> GetAllCategories()
        {
            // Count is the number of distinct CodeIds in each category, so several rows sharing
            // one id count once; categories come back sorted by name.
            return _codeRepository.GetAll()
                .GroupBy(c => c.Category)
                .Select(g => new Summary { Name = g.Key, Count = g.Select(c => c.CodeId).Distinct().Count() })
                .OrderBy(c => c.Name)
                .ToList();
        }

        public List<string> GetCategoriesByType(CodeType codeType)
        {
            // Distinct makes each category appear once even when it holds many codes of that type;
            // the list is not sorted.
            return _codeRepository.Get(c => c.Type == codeType).Select(c => c.Category).Distinct().ToList();
        }

        public List<Code> GetAll(bool activeOnly = true)
        {
            // With activeOnly false every code passes; with true only codes whose Active equals
            // true are kept.
            return _codeRepository.GetAll().Where(c => (activeOnly && c.Active == true) || activeOnly == false).ToList();
        }

        public List<Code> GetAllCodes()
        {
            // Uses Query with no active filter and no ordering.
            return _codeRepository.Query().ToList();
        }

        public List<Code> GetByCategory(string category, bool activeOnly = true)
        {
            // Both sides are lowercased and trimmed, so " Country " matches "country"; results are
            // sorted by Order, then Title.
            return _codeRepository.Get(c => c.Category.ToLower().Trim() == category.ToLower().Trim() && ((activeOnly && c.Active == true) || activeOnly == false))
                .OrderBy(c => c.Order)
                .ThenBy(c => c.Title)
                .ToList();
        }

        public List<Code> GetByCategories(List<string> categories, bool activeOnly = true)
        {
            // Contains compares category strings as they are, with no lowercasing or trimming;
            // results are sorted by Category, then Order.
            return _codeRepository.Get(c => categories.Contains(c.Category) && ((activeOnly && c.Active == true) || activeOnly == false))
                .OrderBy(c => c.Category)
                .ThenBy(c => c.Order)
                .ToList();
        }
        public Code GetByCategoryAndTitle(string category, string title)
        {
            return _codeRepository.SingleOrDefault(c => c.Category.ToLower().Trim() == category.ToLower().Trim() && c.Title.ToLower().Trim() == title.ToLower().Trim());
        }

        public Code GetById(Guid codeId)
        {
            return _codeRepository.SingleOrDefault(c => c.CodeId == codeId);
        }

        public object Save(Code model, string username)
        {
            try
            {
                // The state is set before Attach so ApplyStateChanges can decide how to persist
                // the model.
                model.SetObjectState<Code, Guid>(username, true);

                _codeRepository.Attach(model);

                UOW.ApplyStateChanges();
                UOW.PopulateMetadata(username);
                UOW.Commit();
                // The new or existing CodeId is returned boxed as object.
                return model.CodeId;
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        public object Delete(Guid codeId)
        {
            try
            {
                // Unlike Save, this deletes by id and commits without ApplyStateChanges or
                // PopulateMetadata.
                _codeRepository.Delete(codeId);
                UOW.Commit();
                return new { Success = true, Id = codeId };
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
        }

        public BatchCommandResponse AddCodes(List<Code> codesList)
        {
            try
            {
                // Every code is marked Added so ApplyStateChanges inserts the whole batch; no
                // username metadata is filled.
                codesList.ForEach(s => s.ObjectState = Core.Enums.ObjectState.Added);
                _codeRepository.Add(codesList);
                UOW.ApplyStateChanges();
                UOW.Commit();

                // The count is the size of the input list, so three codes give
                // BatchCommandResponse(3).
                return new BatchCommandResponse(codesList.Count);
            }
            catch(Exception ex)
            {
                return new BatchCommandResponse(ex);
            }
        }
    }
}
