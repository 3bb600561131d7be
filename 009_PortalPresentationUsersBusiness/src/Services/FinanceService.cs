/*
 * Fetches, creates, updates, deletes, approves and uploads finance declarations and their attached
 * media by sending HTTP requests through an injected gateway REST client. Every method follows the
 * same path: build a RestSharp request on the prefix from `_restClient.GetPath`, attach URL
 * segments, query parameters, a JSON body or a file, run it through the callback form of
 * `ExecuteAsync`, await the bridged task, then deserialize the response body with Newtonsoft.Json
 * into the return type. The only state the methods share is the read-only client, so calls need no
 * particular order. Every failure is written to the console and rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Finance.Core.Models;
using Portal.Presentation.Users.Business.Clients;
using Portal.Shared.Core.Responses;
using Portal.Shared.Domain;
using Portal.Shared.Web;
using RestSharp;

namespace Portal.Presentation.Users.Business.Services
{
    /// <summary>
    /// Each public method maps to one remote endpoint under the "Finance/" route and adds no
    /// business logic of its own; any filtering, validation or persistence happens behind the
    /// gateway.
    /// </summary>
    public class FinanceService : IFinanceService
    {
        /// <summary>
        /// The one shared dependency; it supplies the base path for each request and carries out
        /// every HTTP call.
        /// </summary>
        private readonly IGatewayRestClient _restClient;

        /// <summary>
        /// The client comes from the caller, normally dependency injection, and is stored without a
        /// null check, so a null client only fails on the first request.
        /// </summary>
        public FinanceService(IGatewayRestClient restClient)
        {
            _restClient = restClient;
        }

        #region Declaration
        /// <summary>
        /// Returns the deserialized list exactly as the gateway sent it; no status code is checked,
        /// so the body text is parsed whatever the outcome of the call.
        /// </summary>
        public async Task<List<Declaration>> GetAllDeclaration()
        {
            try
            {
                // The route is a plain string join: the "Users" prefix from the client plus the
                // relative action path, so the prefix must end with the separator the route needs.
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/GetAllDeclaration", Method.GET);
                // The completion source turns the callback-based `ExecuteAsync` into an awaitable
                // task; the lambda completes it when the response arrives.
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                // The handle that `ExecuteAsync` returns is kept in a local and never read
                // afterwards, so the request is never aborted from here.
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                // The cast to the concrete `RestResponse` throws `InvalidCastException` if the
                // client hands back some other `IRestResponse` implementation, and that exception
                // goes to the catch below.
                var response = (RestResponse)await taskCompletion.Task;
                // `Content` holds the raw body text; malformed JSON makes Newtonsoft throw a
                // `JsonReaderException` or `JsonSerializationException`, which is also logged and
                // rethrown.
                var model = JsonConvert.DeserializeObject<List<Declaration>>(response.Content);

                return model;
            }
            catch (Exception e)
            {
                // The exception is only printed to standard output; the bare `throw` that follows
                // rethrows it with its original stack trace, so callers still see every failure.
                Console.WriteLine(e);
                throw;
            }

        }
        #endregion

        #region DeclarationMedia
        /// <summary>
        /// Same request-and-deserialize flow as `GetAllDeclaration`, but the body is mapped to a
        /// list of `DeclarationMedia`.
        /// </summary>
        public async Task<List<DeclarationMedia>> GetAllDeclarationMedia()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/GetAllDeclarationMedia", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<DeclarationMedia>>(response.Content);

                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

        }
        #endregion
        #region GetBy
        /// <summary>
        /// Returns every declaration the gateway lists for one employee, passed as a path segment
        /// rather than a query parameter.
        /// </summary>
        public async Task<List<Declaration>> GetDeclarationByEmployeeId(int employeeId)
        {
            try
            {
                // The `{employeeId}` placeholder stays literal in the route until `AddUrlSegment`
                // replaces it; for example, employeeId 42 produces
                // ".../Finance/GetDeclarationByEmployeeId/42".
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/GetDeclarationByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Declaration>>(response.Content);

                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

        }
        /// <summary>
        /// Deserializes a single object rather than a list, so the gateway body must be one JSON
        /// object for this id.
        /// </summary>
        public async Task<Declaration> GetDeclarationById(int declarationId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/GetDeclarationById/{declarationId}", Method.GET);
                req.AddUrlSegment("declarationId", declarationId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // A body that is a JSON array instead of an object makes deserialization throw,
                // and the catch then logs and rethrows it.
                var model = JsonConvert.DeserializeObject<Declaration>(response.Content);

                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

        }
        /// <summary>
        /// Fetches one media record, with the id substituted into the `{id}` placeholder of the
        /// route.
        /// </summary>
        public async Task<DeclarationMedia> GetDeclarationMediaById(int id)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/GetDeclarationMediaById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<DeclarationMedia>(response.Content);

                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

        }
        /// <summary>
        /// Lists the media attached to one declaration; the declaration id fills the
        /// `{declarationId}` path segment.
        /// </summary>
        public async Task<List<DeclarationMedia>> GetDeclarationMediaByDeclarationId(int declarationId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/GetDeclarationMediaByDeclarationId/{declarationId}", Method.GET);
                req.AddUrlSegment("declarationId", declarationId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<DeclarationMedia>>(response.Content);

                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

        }
        #endregion
        #region add,save,delete

        /// <summary>
        /// Creates a declaration by POSTing it as JSON and returns the gateway's
        /// `SingleCommandResponse` for the command.
        /// </summary>
        public async Task<SingleCommandResponse> AddDeclaration(Declaration declaration)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/AddDeclaration", Method.POST);
                // With `ParameterType.RequestBody`, RestSharp treats the parameter name as the
                // content type, so the serialized declaration goes out as an application/json
                // body.
                req.AddParameter("application/json", JsonConvert.SerializeObject(declaration), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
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
        /// Updates one declaration with PUT; an overload further down sends a list of declarations
        /// with POST to the same action name, and C# picks between them by the argument type.
        /// </summary>
        public async Task<SingleCommandResponse> SaveDeclaration(Declaration declaration)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/SaveDeclaration", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(declaration), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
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
        /// Deletes by id only; the id goes into the route and the request has no body.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteDeclaration(int declarationId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/DeleteDeclaration/{declarationId}", Method.DELETE);
                req.AddUrlSegment("declarationId", declarationId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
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
        #endregion
        #region Declaration Media

        /// <summary>
        /// Same shape as `AddDeclaration`, but the serialized `DeclarationMedia` is the JSON body.
        /// </summary>
        public async Task<SingleCommandResponse> AddDeclarationMedia(DeclarationMedia declarationMedia)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/AddDeclarationMedia", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(declarationMedia), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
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
        /// PUT counterpart for media records, mirroring the single-declaration `SaveDeclaration`.
        /// </summary>
        public async Task<SingleCommandResponse> SaveDeclarationMedia(DeclarationMedia declarationMedia)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/SaveDeclarationMedia", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(declarationMedia), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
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
        /// Removes one media record through the `{declarationMediaId}` route segment; compare
        /// `DeleteImage`, which passes its id in the query string and returns a
        /// `ModelStateResponse`.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteDeclarationMedia(int declarationMediaId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Finance/DeleteDeclarationMedia/{declarationMediaId}", Method.DELETE);
                req.AddUrlSegment("declarationMediaId", declarationMediaId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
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
        #endregion


        /*-----------------For Upload-------------------------------*/


        public async Task<SingleCommandResponse> UploadFiles(byte[] Document, string fileName, string contentType, int id, int declarationId, int year)
        {
            // Sends the file bytes and their metadata in one POST, and returns the gateway's
            // command response.
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Finance/UploadFiles", Method.POST);
                // `AddFile` makes this a multipart upload with the bytes in a part named
                // "Document"; `fileName` and `contentType` describe that part and are not checked
                // here.
                req.AddFile("Document", Document, fileName, contentType);
                // The three ids travel as query parameters instead of form fields, so they show up
                // in the URL beside the multipart body; for example id 5, declarationId 9 and year
                // 2024 give "?id=5&declarationId=9&year=2024".
                req.AddParameter("id", id, ParameterType.QueryString);
                req.AddParameter("declarationId", declarationId, ParameterType.QueryString);
                req.AddParameter("year", year, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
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
        /// Posts the filter object as JSON with the user id in the query string, and returns the
        /// `FinanceViewModel` the gateway builds from them.
        /// </summary>
        public async Task<FinanceViewModel> FinanceDeclaration(FiltersModel filters, int userId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Finance/FinanceDeclaration", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                // A JSON body and a query string can go together because RestSharp appends
                // `QueryString` parameters to the URL whatever the HTTP method.
                req.AddParameter("userId", userId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<FinanceViewModel>(response.Content);

                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Batch save: the whole list is posted as one JSON array, and the optional flags travel
        /// beside it so the gateway can tell which kind of action it is, such as a plain save, a
        /// submit or a manager approval.
        /// </summary>
        public async Task<SingleCommandResponse> SaveDeclaration(List<Declaration> Declaration, int userId, bool isManagerView = false, bool approval = false, bool isSubmitValue = false, bool isSubmitActual = false, bool isSave = false)
        {
            try
            {
                // Same "Finance/SaveDeclaration" action as the single-object overload, but with
                // POST instead of PUT, so the gateway must route on the method to tell the two
                // apart.
                var req = new RestRequest(_restClient.GetPath("users") + "Finance/SaveDeclaration", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(Declaration), ParameterType.RequestBody);
                req.AddParameter("userId", userId, ParameterType.QueryString);
                // Each flag is sent even when it keeps its default false, so the gateway always
                // gets all five values explicitly.
                req.AddParameter("isManagerView", isManagerView, ParameterType.QueryString);
                req.AddParameter("approval", approval, ParameterType.QueryString);
                req.AddParameter("isSubmitValue", isSubmitValue, ParameterType.QueryString);
                req.AddParameter("isSubmitActual", isSubmitActual, ParameterType.QueryString);
                req.AddParameter("isSave", isSave, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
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
        /// Same request shape as `FinanceDeclaration` (filters in the body, userId in the query),
        /// but it calls the "AllDeclaration" action.
        /// </summary>
        public async Task<FinanceViewModel> AllDeclaration(FiltersModel filters, int userId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Finance/AllDeclaration", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("userId", userId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<FinanceViewModel>(response.Content);

                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// The only GET that carries query parameters; the year and user id both go in the URL, and
        /// the request has no body.
        /// </summary>
        public async Task<FinanceViewModel> EmployeeDeclaration(int Year, int userId)
        {
            try
            {
                // The parameter is named "Year" with a capital letter, exactly as given; whether
                // the gateway matches query names by case is up to it.
                var req = new RestRequest(_restClient.GetPath("users") + "Finance/EmployeeDeclaration", Method.GET);
                req.AddParameter("Year", Year, ParameterType.QueryString);
                req.AddParameter("userId", userId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<FinanceViewModel>(response.Content);

                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Deletes a media record through the "DeleteImage" action, with the id as a query
        /// parameter, and maps the reply to `ModelStateResponse` instead of
        /// `SingleCommandResponse`.
        /// </summary>
        public async Task<ModelStateResponse> DeleteImage(int mediaId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Finance/DeleteImage", Method.DELETE);
                req.AddParameter("mediaId", mediaId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ModelStateResponse>(response.Content);

                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Sends an approve-or-reject decision for one declaration; every argument goes in the
        /// query string, and the request has no body.
        /// </summary>
        public async Task<ModelStateResponse> ApproveDeclaration(bool approval, int decId, int loginId, string remark = null)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Finance/ApproveDeclaration", Method.POST);
                req.AddParameter("approval", approval, ParameterType.QueryString);
                req.AddParameter("decId", decId, ParameterType.QueryString);
                req.AddParameter("loginId", loginId, ParameterType.QueryString);
                // `remark` is optional and defaults to null, so the request passes on whatever
                // RestSharp does with a null query value.
                req.AddParameter("remark", remark, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ModelStateResponse>(response.Content);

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
