/*
 * Exposes evaluation comments and details operations by passing each call, with its arguments
 * unchanged, to the injected evaluation service and returning that service's task or result. The
 * class adds no logic, checks or caching of its own, so all behaviour comes from the service
 * implementation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Evaluation.Core.Models;
using Portal.Presentation.Users.Business.Services;
using Portal.Shared.Core.Responses;

namespace ZalbeVex.Shared.Managers
{
    public class EvaluationManager : IEvaluationManager
    {
        /// <summary>
        /// The only state; assigned once in the constructor and used by every method.
        /// </summary>
        private readonly IEvaluationService _evaluationService;
        public EvaluationManager(IEvaluationService evaluationService)
        {
            _evaluationService = evaluationService;
        }
        public Task<SingleCommandResponse> AddEvaluationComments(EvaluationComments EvaluationComments)
        {
            return _evaluationService.AddEvaluationComments(EvaluationComments);
        }
        public Task<SingleCommandResponse> AddEvaluationDetails(EvaluationDetails EvaluationDetails)
        {
            return _evaluationService.AddEvaluationDetails(EvaluationDetails);
        }
        public Task<SingleCommandResponse> DeleteEvaluationComments(int id)
        {
            return _evaluationService.DeleteEvaluationComments(id);
        }
        public Task<SingleCommandResponse> DeleteEvaluationDetails(int id)
        {
            return _evaluationService.DeleteEvaluationDetails(id);
        }
        /// <summary>
        /// Unlike most methods, this one awaits the service call, so an exception thrown
        /// synchronously by the service reaches the caller inside the returned task rather than at
        /// call time. An omitted employeeId reaches the service as 0.
        /// </summary>
        public async Task<EvaluationViewModel> EvaluationIndex(FiltersModel filters, int employeeId = 0)
        {
            return await _evaluationService.EvaluationIndex(filters, employeeId);
        }
        public Task<List<EvaluationComments>> GetAllEvaluationComments()
        {
            return _evaluationService.GetAllEvaluationComments();
        }
        public Task<List<EvaluationDetails>> GetAllEvaluationDetails()
        {
            return _evaluationService.GetAllEvaluationDetails();
        }
        public Task<List<EvaluationComments>> GetEvaluationCommentsById(int employeeId)
        {
            return _evaluationService.GetEvaluationCommentsById(employeeId);
        }
        /// <summary>
        /// Returns a single details record looked up by its own id, whereas
        /// GetEvaluationDetailsById below returns a list for an employee id.
        /// </summary>
        public Task<EvaluationDetails> GetEvaluationDetailsByEDId(int id)
        {
            return _evaluationService.GetEvaluationDetailsByEDId(id);
        }
        public Task<List<EvaluationDetails>> GetEvaluationDetailsById(int employeeId)
        {
            return _evaluationService.GetEvaluationDetailsById(employeeId);
        }
        /// <summary>
        /// Awaited like EvaluationIndex; page, pageSize and userId go to the service as given,
        /// without range checks here.
        /// </summary>
        public async Task<EvaluationViewModel> MyTeamEvaluation(FiltersModel filters, int page, int pageSize, int userId)
        {
            return await _evaluationService.MyTeamEvaluation(filters, page, pageSize, userId);
        }
        public Task<SingleCommandResponse> SaveEvaluationComments(EvaluationComments EvaluationComments)
        {
            return _evaluationService.SaveEvaluationComments(EvaluationComments);
        }
        public Task<SingleCommandResponse> SaveEvaluationDetails(EvaluationDetails EvaluationDetails)
        {
            return _evaluationService.SaveEvaluationDetails(EvaluationDetails);
        }
    }
}
