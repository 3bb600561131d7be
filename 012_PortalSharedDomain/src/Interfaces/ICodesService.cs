/*
 * Declares operations for looking up Code records by category, title, type or id, and for saving,
 * deleting and batch-adding them.
 */
using System;
using System.Collections.Generic;
using Portal.Shared.Core.Enums;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;

namespace Portal.Shared.Domain.Interfaces
{
    public interface ICodesService
    {
        List<Summary> GetAllCategories();
        List<string> GetCategoriesByType(CodeType codeType);
        /// <summary>
        /// activeOnly defaults to true here and in both category lookups, so callers that omit it
        /// pass true.
        /// </summary>
        List<Code> GetAll(bool activeOnly = true);
        List<Code> GetAllCodes();
        List<Code> GetByCategory(string category, bool activeOnly = true);
        List<Code> GetByCategories(List<string> categories, bool activeOnly = true);
        Code GetByCategoryAndTitle(string category, string title);
        Code GetById(Guid codeId);
        object Save(Code model, string username);
        object Delete(Guid codeId);
        BatchCommandResponse AddCodes(List<Code> codesList);
    }
}
