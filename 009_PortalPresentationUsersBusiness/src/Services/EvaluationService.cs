/*
 * Forwards evaluation requests from the presentation layer to the users gateway over HTTP and
 * turns the JSON replies into models. Each method builds a RestSharp request whose URL is the path
 * the injected client gives for "users" followed by an Evaluation route. It attaches its input as
 * a JSON body, query parameters or a route segment, then sends it through the shared client. The
 * callback-based ExecuteAsync is wrapped in a TaskCompletionSource so callers can await the reply,
 * whose body is then deserialized with Json.NET. The class keeps no state between calls beyond the
 * client, so its methods can be called in any order.
 */
using Newtonsoft.Json;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Evaluation.Core.Models;
using Portal.Presentation.Users.Business.Clients;
using Portal.Shared.Core.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;

namespace Portal.Presentation.Users.Business.Services
{
    /// <summary>
    /// Every method here repeats one pattern: build the request, bridge the callback to a task,
    /// await it, and deserialize the body into the declared return type.
    /// </summary>
    public class EvaluationService : IEvaluationService
    {
        /// <summary>
        /// This is the only field, set once by the constructor and shared by every request the
        /// service sends.
        /// </summary>
        private readonly IGatewayRestClient _restClient;
        public EvaluationService(IGatewayRestClient restClient)
        {
            _restClient = restClient;
        }
        /// <summary>
        /// This method takes no try/catch, so any exception from sending or deserializing reaches
        /// the caller without being written to the console.
        /// </summary>
        public async Task<EvaluationViewModel> EvaluationIndex(FiltersModel filters, int employeeId = 0)
        {
            // The route is appended straight after the value from GetPath, so that value must end
            // with a separator for the URL to be well-formed.
            var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/EvaluationIndex", Method.POST);
            // The content type is passed as the parameter name here, which is how RestSharp sets a
            // raw request body together with its media type.
            req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
            // The employeeId parameter is sent even when left at its default, so a call without it
            // still adds employeeId=0 to the query string.
            req.AddParameter("employeeId", employeeId, ParameterType.QueryString);
            // ExecuteAsync reports through a callback rather than a task, so SetResult inside the
            // callback is what completes the awaited task.
            var taskCompletion = new TaskCompletionSource<IRestResponse>();
            RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                r => taskCompletion.SetResult(r));
            // The body is deserialized whatever the status code, so the caller receives whatever
            // model the reply text produces.
            var response = (RestResponse)await taskCompletion.Task;
            var model = JsonConvert.DeserializeObject<EvaluationViewModel>(response.Content);
            return model;
        }

        /// <summary>
        /// Paging and the user go in the query string while the filters go in the body; for example
        /// page 2, pageSize 10 and userId 5 give ?page=2&amp;pageSize=10&amp;userId=5 on the
        /// MyTeamEvaluation route.
        /// </summary>
        public async Task<EvaluationViewModel> MyTeamEvaluation(FiltersModel filters, int page, int pageSize, int userId)
        {
            var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/MyTeamEvaluation", Method.POST);
            req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
            req.AddParameter("page", page, ParameterType.QueryString);
            req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
            req.AddParameter("userId", userId, ParameterType.QueryString);
            var taskCompletion = new TaskCompletionSource<IRestResponse>();
            RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                r => taskCompletion.SetResult(r));
            var response = (RestResponse)await taskCompletion.Task;
            var model = JsonConvert.DeserializeObject<EvaluationViewModel>(response.Content);
            return model;
        }

        /// <summary>
        /// A new comment record is sent as the JSON body of a POST, and the gateway's command
        /// result is returned as a SingleCommandResponse.
        /// </summary>
        public async Task<SingleCommandResponse> AddEvaluationComments(EvaluationComments EvaluationComments)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/AddEvaluationComments", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(EvaluationComments), ParameterType.RequestBody);

                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                    r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                // The exception is written to the console, and the bare throw then rethrows it
                // with its original stack trace, so callers still see the failure.
                Console.WriteLine(e);
                throw;
            }

        }
        /// <summary>
        /// A new details record is sent the same way as comments, as a JSON POST body, with the
        /// command result returned.
        /// </summary>
        public async Task<SingleCommandResponse> AddEvaluationDetails(EvaluationDetails EvaluationDetails)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/AddEvaluationDetails", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(EvaluationDetails), ParameterType.RequestBody);

                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                    r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

        }
        /// <summary>
        /// Deletion is requested with GET, and the only input is the id in the route.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteEvaluationComments(int id)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/DeleteEvaluationComments/{id}", Method.GET);
                // AddUrlSegment replaces {id} in the route, so an id of 7 yields
                // .../Evaluation/DeleteEvaluationComments/7.
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                    r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// This mirrors the comment deletion above: the id fills the {id} segment of a GET to the
        /// DeleteEvaluationDetails route.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteEvaluationDetails(int id)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/DeleteEvaluationDetails/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                    r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

        }
        /// <summary>
        /// This call takes no parameters and reads the reply as a list of comment records.
        /// </summary>
        public async Task<List<EvaluationComments>> GetAllEvaluationComments()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/GetAllEvaluationComments", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                    r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // The whole reply body is read as a JSON array, so anything else in the body fails
                // here and goes to the catch block.
                var model = JsonConvert.DeserializeObject<List<EvaluationComments>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

        }
        /// <summary>
        /// This is the details counterpart of the call above, returning the full list of details
        /// records from a parameterless GET.
        /// </summary>
        public async Task<List<EvaluationDetails>> GetAllEvaluationDetails()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/GetAllEvaluationDetails", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                    r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EvaluationDetails>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Despite the method name, the value placed in the route is the employee id, and the reply
        /// is read as a list, so one employee can have several comment records.
        /// </summary>
        public async Task<List<EvaluationComments>> GetEvaluationCommentsById(int employeeId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/GetEvaluationCommentsById/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                    r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EvaluationComments>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// The id here fills an {id} segment, and the reply is read as one object rather than a
        /// list, unlike the employee-based lookup below.
        /// </summary>
        public async Task<EvaluationDetails> GetEvaluationDetailsByEDId(int id)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/GetEvaluationDetailsByEDId/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                    r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<EvaluationDetails>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// The employee id fills the {employeeId} segment, and the reply is read as a list of
        /// details records for that employee.
        /// </summary>
        public async Task<List<EvaluationDetails>> GetEvaluationDetailsById(int employeeId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/GetEvaluationDetailsById/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                    r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EvaluationDetails>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Saving uses PUT where adding uses POST; the full comment record travels as the JSON
        /// body, and the command result is returned.
        /// </summary>
        public async Task<SingleCommandResponse> SaveEvaluationComments(EvaluationComments EvaluationComments)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/SaveEvaluationComments", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(EvaluationComments), ParameterType.RequestBody);

                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                    r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// This is the details counterpart of the save above, sending the whole record as the JSON
        /// body of a PUT to the SaveEvaluationDetails route.
        /// </summary>
        public async Task<SingleCommandResponse> SaveEvaluationDetails(EvaluationDetails EvaluationDetails)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Evaluation/SaveEvaluationDetails", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(EvaluationDetails), ParameterType.RequestBody);

                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req,
                    r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // As in the other command calls, the reply body is read into a
                // SingleCommandResponse without the HTTP status being checked first.
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

        }

    }
}
