/*
 * Async contract for evaluation details and comments, keyed by int ids, plus filtered view models
 * for an index and a team page.
 */
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Evaluation.Core.Models;
using Portal.Shared.Core.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public interface IEvaluationService
    {
        //Evaluation Details

        Task<List<EvaluationDetails>> GetAllEvaluationDetails();

        /// <summary>
        /// Returns every detail for an employee as a list; GetEvaluationDetailsByEDId returns one
        /// by its own id.
        /// </summary>
        Task<List<EvaluationDetails>> GetEvaluationDetailsById(int employeeId);

        Task<EvaluationDetails> GetEvaluationDetailsByEDId(int id);

        Task<SingleCommandResponse> AddEvaluationDetails(EvaluationDetails EvaluationDetails);

        Task<SingleCommandResponse> SaveEvaluationDetails(EvaluationDetails EvaluationDetails);

        /// <summary>
        /// Deletes take only an int id, for details and comments alike.
        /// </summary>
        Task<SingleCommandResponse> DeleteEvaluationDetails(int id);

        //Evaluation Comments

        Task<List<EvaluationComments>> GetAllEvaluationComments();

        Task<List<EvaluationComments>> GetEvaluationCommentsById(int employeeId);

        Task<SingleCommandResponse> AddEvaluationComments(EvaluationComments EvaluationComments);

        Task<SingleCommandResponse> SaveEvaluationComments(EvaluationComments EvaluationComments);

        Task<SingleCommandResponse> DeleteEvaluationComments(int id);

        //Gateway
        Task<EvaluationViewModel> EvaluationIndex(FiltersModel filters, int employeeId = 0);

        /// <summary>
        /// Unlike EvaluationIndex, whose employeeId defaults to 0, this takes page and pageSize
        /// explicitly and requires the user id.
        /// </summary>
        Task<EvaluationViewModel> MyTeamEvaluation(FiltersModel filters, int page, int pageSize, int userId);
    }
}
