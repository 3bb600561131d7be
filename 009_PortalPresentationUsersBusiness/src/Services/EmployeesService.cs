/*
 * Wraps the gateway's Employees endpoints as async methods that build a RestSharp request and send
 * it through the injected client. Each route under Employees/ is appended to a prefix from that
 * client's GetPath, and a TaskCompletionSource turns the client's response callback into an
 * awaitable task. Except for the two e-mail methods, each method then parses the response body
 * with Newtonsoft.Json into its return type. Reads use GET with ids in URL segments or query
 * strings, deletes use DELETE, and most writes send a model as a JSON body with PUT or POST and
 * get a SingleCommandResponse back. The injected client is the only shared state, and no method
 * calls another or needs an earlier call. Most methods catch any exception, print it to the
 * console and rethrow it, but EmailUpdates, EmailDeletes and Index have no such wrapper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using Portal.Presentation.Users.Business.Clients;
using Portal.Shared.Core.Responses;
using Portal.Microservices.Employees.Core.Models;
using Microsoft.AspNetCore.Http;
using Portal.Shared.Core.Models;
using Portal.Shared.Web;
using Portal.Gateways.Users.Core.Models;

namespace Portal.Presentation.Users.Business.Services
{
    /// <summary>
    /// class for Employees Service
    /// </summary>
    public class EmployeesService : IEmployeesService
    {
        /// <summary>
        /// Gateway client used by every method here: GetPath supplies the route prefix and
        /// ExecuteAsync performs the HTTP exchange. It is assigned once in the constructor and
        /// never replaced, so every request from one instance goes through the same client object.
        /// </summary>
        private readonly IGatewayRestClient _restClient;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="restClient">restclient</param>
        public EmployeesService(IGatewayRestClient restClient)
        {
            // Stored exactly as passed, with no null check. A null client is therefore accepted
            // here and only fails, with a NullReferenceException, on the first method call that
            // touches GetPath.
            _restClient = restClient;
        }
        /// <summary>
        /// method for get Employees Organizations By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesOrganizationsByEmployeeId(int employeeId)
        {
            // The build, send, await and deserialize sequence below recurs in almost every method
            // of this class, so the step notes in this method also describe how the later methods
            // reach their results.
            try
            {
                // The route is joined to the GetPath result by plain concatenation with no
                // separator added, so any slash between prefix and route must come from the
                // prefix. The {employeeId} text is a RestSharp placeholder rather than C#
                // interpolation; it stays literal until the URL segment below is applied when the
                // URL is built.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesOrganizationsByEmployeeId/{employeeId}", Method.GET);
                // Fills the {employeeId} placeholder, and the name here must match the placeholder
                // text for the substitution to happen. For employeeId 42 the relative route
                // becomes Employees/GetEmployeesOrganizationsByEmployeeId/42.
                req.AddUrlSegment("employeeId", employeeId);
                // Bridges the callback-style ExecuteAsync to async/await: the source's Task stays
                // incomplete until SetResult is called, and the method cannot continue past the
                // await until then.
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                // The lambda is the only thing that completes the task, using whatever response
                // object the client passes to the callback. If the callback never ran, the await
                // below would never resume.
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                // Awaits the response from the callback and casts it to the concrete RestResponse
                // type. If the client handed back some other IRestResponse implementation, the
                // cast would throw InvalidCastException, which the catch block logs and rethrows.
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // The HTTP status code is not examined; whatever text comes back is parsed as a
                // ViewModel. A JSON body of null yields a null model. Text that is not valid JSON
                // for this type makes Newtonsoft throw a JsonException subtype, which goes to the
                // catch block like any other failure.
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                // Prints the whole exception, including message and stack trace, to standard
                // output before it propagates. This console write is the only kind of logging the
                // class does.
                Console.WriteLine(e);
                // The bare throw rethrows the same exception object with its original stack trace,
                // so callers see where the failure happened rather than this line.
                throw;
            }
        }
        /// <summary>
        /// method for get Addreses By EmployeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<List<EmployeesAddress>> GetAddressesById(int id)
        {
            try
            {
                // Returns the address records for one id as a list. For id 7 the request targets
                // Employees/GetAddressesById/7, the id sitting in the path rather than in the
                // query string.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetAddressesById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // The body is expected to be a JSON array. An empty array yields an empty list, a
                // JSON null yields null, and a JSON object fails because Newtonsoft cannot map an
                // object onto List and throws.
                var model = JsonConvert.DeserializeObject<List<EmployeesAddress>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Asset detail By EmployeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<List<EmployeesAsset>> GetAssetById(int id)
        {
            try
            {
                // Reads the asset records for one id and returns them directly as a model list,
                // unlike the later ViewModel readers, which return the gateway's ViewModel type.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetAssetById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // Newtonsoft matches JSON property names to model properties without regard to
                // case when no exact match exists, so camelCase names from the gateway still bind
                // to the model's properties.
                var model = JsonConvert.DeserializeObject<List<EmployeesAsset>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Attribute detail By EmployeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<List<EmployeesAttributes>> GetAttributesById(int id)
        {
            try
            {
                // Reads the attribute records for one id; for id 3 the relative route is
                // Employees/GetAttributesById/3.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetAttributesById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // Any JSON properties that have no counterpart on the attribute model are skipped
                // by Newtonsoft's default settings instead of causing an error, so extra gateway
                // fields do not break this call.
                var model = JsonConvert.DeserializeObject<List<EmployeesAttributes>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Bank detail By EmployeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<List<EmployeesBank>> GetBankById(int id)
        {
            try
            {
                // Reads the bank records for one id through the same GET-with-segment shape; the
                // result is a list even when the gateway holds a single record.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetBankById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EmployeesBank>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Contact By EmployeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<List<EmployeesContact>> GetContactsById(int id)
        {
            try
            {
                // Reads the contact records for one id; the placeholder {id} is the one the
                // AddUrlSegment call below fills.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetContactsById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EmployeesContact>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Education By employeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<List<EmployeesEducation>> GetEducationById(int id)
        {
            try
            {
                // Reads the education records for one id, for example
                // Employees/GetEducationById/15 for id 15.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEducationById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EmployeesEducation>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Employees By EmployeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<BaseEmployee> GetEmployeesById(int id)
        {
            try
            {
                // Unlike most readers above, this one expects a single employee object rather than
                // an array.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // Parsed as one BaseEmployee. If the gateway returned a JSON array here,
                // Newtonsoft would throw rather than take an element of it, and a JSON null gives
                // a null employee.
                var model = JsonConvert.DeserializeObject<BaseEmployee>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Experience By employeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<List<EmployeesExperience>> GetExperiencesById(int id)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetExperiencesById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                // The handle type is written out here as RestRequestAsyncHandle, which shows what
                // ExecuteAsync returns in the other methods, where the type is left to var.
                RestRequestAsyncHandle handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EmployeesExperience>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Nominee By employeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<List<EmployeesNominee>> GetNomineeById(int id)
        {
            try
            {
                // Reads nominee records for one id as a list; like the other list readers, the
                // result is null rather than empty when the body is the JSON literal null.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetNomineeById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EmployeesNominee>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Organization By employeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<EmployeesOrganization> GetOrganizationById(int id)
        {
            try
            {
                // Reads the organization record for one id as a single object, for example
                // Employees/GetOrganizationById/9 for id 9.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetOrganizationById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // A single EmployeesOrganization is expected, so the body must be a JSON object
                // (or null) rather than an array.
                var model = JsonConvert.DeserializeObject<EmployeesOrganization>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Passport By EmployeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<List<EmployeesPassport>> GetPassportById(int id)
        {
            try
            {
                // Reads passport records for one id as a list through a GET with the id in the
                // path.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetPassportById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EmployeesPassport>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get ProjectAssignation By empId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <param name="active">active</param>
        /// <returns></returns>
        public async Task<List<ProjectAssignation>> GetProjectAssignationById(int id, bool active = true)
        {
            try
            {
                // Two placeholders are in this route and both must be filled before sending: id
                // and active.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetProjectAssignationById/{id}/{active}", Method.GET);
                req.AddUrlSegment("id", id);
                // active defaults to true, so a call that gives only the id still sends true in
                // the {active} segment; the boolean becomes path text in the same way as the id.
                // For id 5 the route begins Employees/GetProjectAssignationById/5/ followed by
                // that value.
                req.AddUrlSegment("active", active);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<ProjectAssignation>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Save Addresses details in Json Format
        /// </summary>
        /// <param name="address">address</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> SaveAddresses(EmployeesAddress address)
        {
            try
            {
                // Updates an address through PUT. Across this class most SaveX methods use PUT and
                // every AddX method uses POST, so the route and verb together choose the server
                // action.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveAddresses", Method.PUT);
                // With ParameterType.RequestBody, RestSharp takes the parameter name as the
                // content type, so application/json becomes the body's Content-Type and the
                // serialized address is sent as the raw body. A null address serializes to the
                // JSON literal null and is still sent.
                req.AddParameter("application/json", JsonConvert.SerializeObject(address), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // The reply is parsed as a SingleCommandResponse whatever status came back, so any
                // error body the gateway sends is mapped onto that type's properties wherever
                // names match.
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
        /// method for get Add Address details in Json Format
        /// </summary>
        /// <param name="employeesAddress">address</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> AddAddress(EmployeesAddress employeesAddress)
        {
            try
            {
                // Creates an address: the same JSON body encoding as SaveAddresses, but POST to
                // the AddAddress route.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/AddAddress", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(employeesAddress), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Save Asset details in Json Format
        /// </summary>
        /// <param name="asset">asset</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> SaveAsset(EmployeesAsset asset)
        {
            try
            {
                // Updates an asset through PUT; the asset is serialized by JsonConvert with
                // default settings before it is attached.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveAsset", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(asset), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Save Attributes details in Json Format
        /// </summary>
        /// <param name="attribute">attribute</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> SaveAttributes(EmployeesAttributes attribute)
        {
            try
            {
                // Updates attribute data through PUT to Employees/SaveAttributes, with the model
                // as the JSON body.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveAttributes", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(attribute), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Add Attributes details in Json Format
        /// </summary>
        /// <param name="attribute">attribute</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> AddAttributes(EmployeesAttributes attribute)
        {
            try
            {
                // Creates attribute data through POST; the body encoding and response parsing
                // match SaveAttributes, and only the verb and route differ.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/AddAttributes", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(attribute), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Employees Bank details in Json Format
        /// </summary>
        /// <param name="bankDetail">bankDetail</param>
        /// <returns></returns>        
        public async Task<SingleCommandResponse> SaveBank(EmployeesBank bankDetail)
        {
            try
            {
                // Updates bank details through PUT, sending the whole model as JSON rather than
                // individual fields.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveBank", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(bankDetail), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Save contact  in Json Format
        /// </summary>
        /// <param name="contactDetail">contactDetail</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> SaveContacts(EmployeesContact contactDetail)
        {
            try
            {
                // Updates a contact through PUT to Employees/SaveContacts.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveContacts", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(contactDetail), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Add Contact  details in Json Format
        /// </summary>
        /// <param name="contactDetail">contactDetail</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> AddContacts(EmployeesContact contactDetail)
        {
            try
            {
                // Creates a contact through POST to Employees/AddContacts, with the same body
                // shape as SaveContacts.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/AddContacts", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(contactDetail), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Save Education details in Json Format
        /// </summary>
        /// <param name="education">education</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> SaveEducation(EmployeesEducation education)
        {
            try
            {
                // Updates an education record through PUT, with the model serialized into the
                // body.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveEducation", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(education), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Add Education details in Json Format
        /// </summary>
        /// <param name="education">education</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> AddEducation(EmployeesEducation education)
        {
            try
            {
                // Creates an education record through POST; the response is read as a
                // SingleCommandResponse like the other writers.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/AddEducation", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(education), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get SaveEmployees in Json Format
        /// </summary>
        /// <param name="baseEmployee">baseEmployee</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> SaveEmployees(BaseEmployee baseEmployee)
        {
            try
            {
                // Updates the core employee record, sending the full BaseEmployee as JSON with
                // PUT.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveEmployees", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(baseEmployee), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get SaveExperience in Json Format
        /// </summary>
        /// <param name="experience">experience</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> SaveExperiences(EmployeesExperience experience)
        {
            try
            {
                // Updates an experience record through PUT to Employees/SaveExperiences.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveExperiences", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(experience), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get AddExperience in Json Format
        /// </summary>
        /// <param name="experience">experience</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> AddExperiences(EmployeesExperience experience)
        {
            {
                // The surrounding extra block adds no behaviour of its own; the try runs exactly
                // as in the neighbouring methods, creating an experience record through POST.
                try
                {
                    var req = new RestRequest(_restClient.GetPath("users") + "Employees/AddExperiences", Method.POST);
                    req.AddParameter("application/json", JsonConvert.SerializeObject(experience), ParameterType.RequestBody);
                    var taskCompletion = new TaskCompletionSource<IRestResponse>();
                    var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                    RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// <summary>
        /// method for get SaveNominee in Json Format
        /// </summary>
        /// <param name="nominee">nominee</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> SaveNominee(EmployeesNominee nominee)
        {
            try
            {
                // Updates a nominee record through PUT, with the model as the JSON body.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveNominee", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(nominee), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get SaveOrganization in Json Format
        /// </summary>
        /// <param name="organization">organization</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> SaveOrganization(EmployeesOrganization organization)
        {
            try
            {
                // Updates the organization record through PUT; the reply is read as a
                // SingleCommandResponse, not as the organization itself.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveOrganization", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(organization), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get SavePassport in Json Format
        /// </summary>
        /// <param name="passport">passport</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> SavePassport(EmployeesPassport passport)
        {
            try
            {
                // Updates a passport record through PUT to Employees/SavePassport.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SavePassport", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(passport), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get AddPassport in Json Format
        /// </summary>
        /// <param name="passport">passport</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> AddPassport(EmployeesPassport passport)
        {
            try
            {
                // Creates a passport record through POST to Employees/AddPassport, with the same
                // body shape as SavePassport.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/AddPassport", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(passport), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for Save Project Assignation
        /// </summary>
        /// <param name="projectAssignation">projectAssignation</param> 
        public async Task<SingleCommandResponse> SaveProjectAssignation(ProjectAssignation projectAssignation)
        {
            try
            {
                // Updates a project assignation through PUT. The active flag used by
                // GetProjectAssignationById plays no part here; whatever the model holds is
                // serialized as-is.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveProjectAssignation", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(projectAssignation), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Employees Address By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesAddressByEmployeeId(int employeeId)
        {
            try
            {
                // The ViewModel readers from here on share one pattern: the employeeId goes into
                // the path and the body is parsed into the gateway ViewModel type. For employeeId
                // 42 this one calls Employees/GetEmployeesAddressByEmployeeId/42.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesAddressByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // The fully qualified type name distinguishes this ViewModel from any same-named
                // type brought in by the other using directives.
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for get Employees Contact By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesContactByEmployeeId(int employeeId)
        {
            try
            {
                // Reads the contact ViewModel for one employee; for employeeId 8 the route is
                // Employees/GetEmployeesContactByEmployeeId/8.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesContactByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for get Employees Address Contact By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesAddressContactByEmployeeId(int employeeId)
        {
            try
            {
                // Reads a single ViewModel for the route named for addresses and contacts
                // together. It is one request, not a combination of the two calls above.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesAddressContactByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for get Employees Education By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesEducationByEmployeeId(int employeeId)
        {
            try
            {
                // Reads the education ViewModel for one employee through the same GET-with-segment
                // shape.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesEducationByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for get Employees Experience By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesExperienceByEmployeeId(int employeeId)
        {
            try
            {
                // Reads the experience ViewModel for one employee; the placeholder is named
                // {employeeId}, matching the segment name on the next line.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesExperienceByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for get Employees Education Experience By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesEducationExperienceByEmployeeId(int employeeId)
        {
            try
            {
                // Reads a single ViewModel from the combined education-and-experience route in one
                // request.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesEducationExperienceByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }


        /// <summary>
        /// method for get Employees Passport By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesPassportByEmployeeId(int employeeId)
        {
            try
            {
                // Reads the passport ViewModel for one employee, for example
                // Employees/GetEmployeesPassportByEmployeeId/11 for employeeId 11.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesPassportByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Employees Attributes By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesAttributesByEmployeeId(int employeeId)
        {
            try
            {
                // Reads the attributes ViewModel for one employee through a GET with the id in the
                // path.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesAttributesByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for get Employees Bank By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesBankByEmployeeId(int employeeId)
        {
            try
            {
                // Reads the bank ViewModel for one employee; no body or query string is sent.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesBankByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        
        /// <summary>
        /// method for get Employees Asset By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesAssetByEmployeeId(int employeeId)
        {
            try
            {
                // Reads the asset ViewModel for one employee via
                // Employees/GetEmployeesAssetByEmployeeId/{employeeId}.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesAssetByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for get Employees Projects By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesProjectsByEmployeeId(int employeeId)
        {
            try
            {
                // Reads the projects ViewModel for one employee. Unlike GetProjectAssignationById,
                // no active flag is sent.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesProjectsByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for get Employees With Identity Passport By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Portal.Gateways.Users.Core.Models.ViewModel> GetEmployeesIdentityPassportByEmployeeId(int employeeId)
        {
            try
            {
                // Reads the identity-and-passport ViewModel for one employee in a single GET.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesIdentityPassportByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Portal.Gateways.Users.Core.Models.ViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for get Employees WorkingLocation By EmployeeId
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <returns></returns>
        public async Task<Guid> GetWorkingLocationByEmployeeId(int employeeId)
        {
            try
            {
                // Returns only a Guid rather than a model, fetched with the employeeId in the
                // path.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetWorkingLocationByEmployeeId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // Guid is a value type, so the body must be a JSON string holding a GUID in a
                // format Newtonsoft accepts, including its quotes. A bare unquoted value or a JSON
                // null does not parse into a Guid, and the resulting exception is logged and
                // rethrown by the catch block.
                var model = JsonConvert.DeserializeObject<Guid>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }     

        /// <summary>
        /// method for get codes
        /// </summary>        
        public async Task<List<Portal.Shared.Core.Models.Code>> GetCodes()
        {
            try
            {
                // Takes no arguments, so the route has no placeholders and the request carries no
                // parameters beyond what the client itself adds.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetCodes", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // The result is a list of the shared Code model, the same type that SaveCode sends
                // and GetByCategory returns.
                var model = JsonConvert.DeserializeObject<List<Portal.Shared.Core.Models.Code>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get allEmployees
        /// </summary>        
        public async Task<List<BaseEmployee>> GetAllEmployees()
        {
            try
            {
                // Fetches every employee in one GET with no paging or filter parameters, so the
                // size of the list depends entirely on the gateway's reply.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetAllEmployees", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // Deserialized as a list of BaseEmployee, the same type that GetEmployeesById
                // returns for a single record.
                var model = JsonConvert.DeserializeObject<List<BaseEmployee>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for  DeleteAddress
        /// </summary>
        /// <param name="DeleteAddress">DeleteAddress</param> 
        public async Task<SingleCommandResponse> DeleteAddress(int DeleteAddress)
        {
            try
            {
                // Deletes one address by id through the DELETE verb; no body is attached, only the
                // path segment.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/DeleteAddress/{DeleteAddress}", Method.DELETE);
                // The placeholder and the parameter are both named DeleteAddress, and the segment
                // name must match the placeholder text; for 21 the route becomes
                // Employees/DeleteAddress/21.
                req.AddUrlSegment("DeleteAddress", DeleteAddress);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for Delete Contact
        /// </summary>
        /// <param name="contactId">contactId</param> 
        public async Task<SingleCommandResponse> DeleteContact(int contactId)
        {
            try
            {
                // Deletes one contact by id; like the other deletes, the outcome is reported
                // through the parsed SingleCommandResponse rather than an exception.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/DeleteContact/{contactId}", Method.DELETE);
                req.AddUrlSegment("contactId", contactId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for Delete Education
        /// </summary>
        /// <param name="educationId">educationId</param> 
        public async Task<SingleCommandResponse> DeleteEducation(int educationId)
        {
            try
            {
                // Deletes one education record; for educationId 4 the route is
                // Employees/DeleteEducation/4.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/DeleteEducation/{educationId}", Method.DELETE);
                req.AddUrlSegment("educationId", educationId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for Delete Experience
        /// </summary>
        /// <param name="experiencenId">experiencenId</param> 
        public async Task<SingleCommandResponse> DeleteExperience(int experiencenId)
        {
            try
            {
                // The placeholder is spelled {experiencenId} in both the route and the segment
                // name; the two spellings must stay identical or the id is not substituted.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/DeleteExperience/{experiencenId}", Method.DELETE);
                req.AddUrlSegment("experiencenId", experiencenId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for Delete Passport
        /// </summary>
        /// <param name="passportId">passportId</param> 
        public async Task<SingleCommandResponse> DeletePassport(int passportId)
        {
            try
            {
                // Deletes one passport record by id through DELETE with the id in the path.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/DeletePassport/{passportId}", Method.DELETE);
                req.AddUrlSegment("passportId", passportId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for Delete Attribute
        /// </summary>
        /// <param name="attributeId">attributeId</param> 
        public async Task<SingleCommandResponse> DeleteAttribute(int attributeId)
        {
            try
            {
                // Deletes one attribute record by id; the result type matches the other delete
                // methods.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/DeleteAttribute/{attributeId}", Method.DELETE);
                req.AddUrlSegment("attributeId", attributeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Visa By EmployeeId
        /// </summary>
        /// <param name="id">employeeId</param>
        /// <returns></returns>
        public async Task<List<EmployeesVisa>> GetVisaById(int id)
        {
            {
                try
                {
                    // Reads visa records for one id as a list; the extra enclosing block does not
                    // change the flow, which matches the other list readers.
                    var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetVisaById/{id}", Method.GET);
                    req.AddUrlSegment("id", id);
                    var taskCompletion = new TaskCompletionSource<IRestResponse>();
                    var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                    RestResponse response = (RestResponse)await taskCompletion.Task;
                    var model = JsonConvert.DeserializeObject<List<EmployeesVisa>>(response.Content);
                    return model;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    throw;
                }
            }
        }
        /// <summary>
        /// method for get Add Visa details in Json Format
        /// </summary>
        /// <param name="visa">Visa</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> AddVisa(EmployeesVisa visa)
        {
            try
            {
              
                // Creates a visa record through POST with the model as the JSON body.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/AddVisa", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(visa), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Save Visa details in Json Format
        /// </summary>
        /// <param name="visa">visa</param>
        /// <returns></returns>
        public async Task<SingleCommandResponse> SaveVisa(EmployeesVisa visa)
        {
            try
            {
                // Updates a visa record through PUT to Employees/SaveVisa.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveVisa", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(visa), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for Delete Visa
        /// </summary>
        /// <param name="visaId">visaId</param> 
        public async Task<SingleCommandResponse> DeleteVisa(int visaId)
        {
            try
            {
                // Deletes one visa record by id through DELETE, for example Employees/DeleteVisa/6
                // for visaId 6.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/DeleteVisa/{visaId}", Method.DELETE);
                req.AddUrlSegment("visaId", visaId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for getting unique Category
        /// </summary>        
        public async Task<List<Portal.Shared.Core.Models.Summary>> GetAllCategories()
        {
            try
            {
                // The key passed to GetPath here is Users with a capital U, while most methods
                // pass users; both spellings reach GetPath as written.
                var req = new RestRequest(_restClient.GetPath("Users") + "Employees/GetAllCategories", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // The reply is parsed into a list of the shared Summary model rather than into
                // Code objects.
                var model = JsonConvert.DeserializeObject<List<Portal.Shared.Core.Models.Summary>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for SaveCode
        /// </summary>  
        /// <param name="code">code</param>      
        /// <param name="userName">userName</param>
        public async Task<Object> SaveCode(Portal.Shared.Core.Models.Code code, string userName)
        {
            try
            {
                // Uses POST for a save, and takes the userName from the path rather than from the
                // body.
                var req = new RestRequest(_restClient.GetPath("Users") + "Employees/SaveCode/{userName}", Method.POST);
                // The userName string fills the {userName} placeholder, so a name of alice gives
                // Employees/SaveCode/alice.
                req.AddUrlSegment("userName", userName);
                // Unlike the other writers, the code is attached with AddJsonBody, which leaves
                // serialization to RestSharp's configured JSON serializer instead of
                // JsonConvert.SerializeObject.
                req.AddJsonBody(code);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));                
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // Parsing into Object means Newtonsoft builds a JObject for a JSON object, a
                // JArray for an array and a plain CLR value for a primitive. Callers get that
                // dynamic shape rather than a typed response.
                var model = JsonConvert.DeserializeObject<Object>(response.Content);
               return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for getting all Code By Category
        /// </summary>  
        /// <param name="name">name</param>         
        public async Task<List<Portal.Shared.Core.Models.Code>> GetByCategory(string name)
        {
            try
            {
                // Fetches the codes of one category, the name going into the path rather than the
                // query string.
                var req = new RestRequest(_restClient.GetPath("Users") + "Employees/GetByCategory/{name}", Method.GET);
                // A string segment behaves like the integer ones; for the name Gender the route
                // becomes Employees/GetByCategory/Gender.
                req.AddUrlSegment("name", name);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();               
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));               
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Portal.Shared.Core.Models.Code>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for GetAllMedia
        /// </summary>        
        public async Task<List<EmployeesMedia>> GetAllMedia()
        {
            try
            {
                // Fetches all media records with no filter or id, returning them as a list of
                // EmployeesMedia.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetAllMedia", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EmployeesMedia>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for UploadFiles
        /// </summary>
        /// <param name="Image">Image</param>
        /// <param name="fileName">fileName</param>
        /// <param name="contentType">contentType</param>
        /// <param name="id">employeeId</param>
        public async Task<SingleCommandResponse> UploadFiles(byte[] Image, string fileName, string contentType, int id)
        {
            try
            {
                // Sends a file upload through POST. The body here is a file part, not the JSON
                // body the other writers send.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/UploadFiles", Method.POST);
                // Adding a file makes RestSharp send the request as multipart/form-data, with the
                // bytes in a part named Image and the given file name and content type. The form
                // field name Image must match what the receiving endpoint reads.
                req.AddFile("Image", Image, fileName, contentType);
                // The employee id travels in the query string beside the multipart body; for id 10
                // the request URL ends in Employees/UploadFiles?id=10.
                req.AddParameter("id", id, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Media By EmployeeId
        /// </summary>
        /// <param name="id">id</param>        
        public async Task<List<EmployeesMedia>> GetMediaById(int id)
        {
            try
            {
                // Reads the media records for one id as a list, using a path segment as the other
                // id readers do.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetMediaById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EmployeesMedia>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for  SaveMedia
        /// </summary>
        /// <param name="employeesMedia">EmployeesMedia</param>
        public async Task<SingleCommandResponse> SaveMedia(EmployeesMedia employeesMedia)
        {
            try
            {
                // Updates a media record through PUT with the model as JSON; file bytes are not
                // sent here, only whatever the model serializes to.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/SaveMedia", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(employeesMedia), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for  AddMedia
        /// </summary>
        /// <param name="employeesMedia">employeesMedia</param>
        public async Task<SingleCommandResponse> AddMedia(EmployeesMedia employeesMedia)
        {
            try
            {
                // Creates a media record through POST with a JSON body, which is a separate route
                // from the multipart UploadFiles.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/AddMedia", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(employeesMedia), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for  DeleteMedia
        /// </summary>
        /// <param name="mediaId">mediaId</param> 
        public async Task<SingleCommandResponse> DeleteMedia(int mediaId)
        {
            try
            {
                // Deletes one media record by id through DELETE, for example
                // Employees/DeleteMedia/2 for mediaId 2.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/DeleteMedia/{mediaId}", Method.DELETE);
                req.AddUrlSegment("mediaId", mediaId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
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
        /// method for get Employees Details
        /// </summary>
        /// <param name="managerId">managerId</param>
        /// <param name="empId">empId</param>
        /// <returns></returns>
        public async Task<EmployeesViewModel> GetEmployeesDetails(int managerId,int empId)
        {
            try
            {
                // Both ids are sent as plain parameters rather than path segments, so the route
                // has no placeholders.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetEmployeesDetails", Method.GET);
                // AddParameter without a type gives GetOrPost, which RestSharp places in the query
                // string for a GET. With managerId 3 and empId 8 the URL ends in
                // GetEmployeesDetails?managerId=3&empId=8.
                req.AddParameter("managerId", managerId);
                req.AddParameter("empId", empId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<EmployeesViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for eport Employees Team By EmployeeId and returns views
        /// </summary>
        /// <param name="filters">filters</param>
        /// <param name="empid">empid</param>

        public async Task<EmployeesViewModel> MyTeam(FiltersModel filters, int empid)
        {
            try
            {
                // Uses POST so that the filters object can travel in the body, with the result
                // parsed into an EmployeesViewModel.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/MyTeam", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                // empid goes to the query string while the filters go in the body, so for empid 12
                // the URL ends in Employees/MyTeam?empid=12.
                req.AddParameter("empid", empid, ParameterType.QueryString);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<EmployeesViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for get Employees Reportees
        /// </summary>
        /// <param name="filters">filters</param>
        /// <param name="empid">empid</param> 

        public async Task<EmployeesViewModel> MyReportees(FiltersModel filters, int empid)
        {
            try
            {
                // Posts the filters for the reportees route and reads back an EmployeesViewModel,
                // the same result type as MyTeam.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/MyReportees", Method.POST);
                // empid is placed in the query string before the body is added; the order does not
                // change where each value ends up, because each parameter carries its own type.
                req.AddParameter("empid", empid, ParameterType.QueryString);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<EmployeesViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// method for profile image
        /// </summary>
        public async Task<MediaViewModel> ProfileImage()
        {
            try
            {
                // No identifier is added to this request, so the gateway selects the image from
                // whatever the client sends with every call.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/ProfileImage", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // The reply is read as a MediaViewModel, not as raw image bytes.
                var model = JsonConvert.DeserializeObject<MediaViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// method for send Updates
        /// </summary>
        public async Task EmailUpdates(int employeeId, List<ChangeLog> changeLog, string view, bool isEdited = false)
        {
            // Has no try/catch, so any failure propagates to the caller without the console output
            // the other methods produce.
            var req = new RestRequest(_restClient.GetPath("users") + "Employees/EmailUpdates", Method.POST);
            req.AddParameter("employeeId", employeeId, ParameterType.QueryString);
            // The change log list is serialized into the JSON body, while employeeId, view and
            // isEdited all travel in the query string.
            req.AddParameter("application/json", JsonConvert.SerializeObject(changeLog), ParameterType.RequestBody);
            req.AddParameter("view", view, ParameterType.QueryString);
            // isEdited defaults to false, so callers that omit it still send the parameter, with
            // the value false.
            req.AddParameter("isEdited", isEdited, ParameterType.QueryString);
            var taskCompletion = new TaskCompletionSource<IRestResponse>();
            var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
            // The response is awaited but not read, so the returned task completes once the
            // exchange finishes; the status and body are dropped and never parsed.
            RestResponse response = (RestResponse)await taskCompletion.Task;            
        }
        /// <summary>
        /// method for send delete
        /// </summary>
        public async Task EmailDeletes(int employeeId, List<ChangeLog> changeLog, string view)
        {
            // Sends a DELETE that carries a JSON body of change log entries plus employeeId and
            // view in the query string, to the EmailDelete route.
            var req = new RestRequest(_restClient.GetPath("users") + "Employees/EmailDelete", Method.DELETE);
            req.AddParameter("employeeId", employeeId, ParameterType.QueryString);
            // As in EmailUpdates, the list is serialized with JsonConvert and attached as the raw
            // application/json body.
            req.AddParameter("application/json", JsonConvert.SerializeObject(changeLog), ParameterType.RequestBody);
            req.AddParameter("view", view, ParameterType.QueryString);
            var taskCompletion = new TaskCompletionSource<IRestResponse>();
            var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
            // Like EmailUpdates, this awaits completion only, with no parsing and no catch block,
            // so any exception reaches the caller unlogged.
            RestResponse response = (RestResponse)await taskCompletion.Task;
        }
        /// <summary>
        /// Loads a HomeViewModel for the empId given in the query string. It has no try/catch, so
        /// parsing or transport errors propagate without being printed to the console.
        /// </summary>
        public async Task<HomeViewModel> Index(int empId)
        {
            var req = new RestRequest(_restClient.GetPath("users") + "Employees/Index", Method.GET);
            req.AddParameter("empId", empId, ParameterType.QueryString);
            var taskCompletion = new TaskCompletionSource<IRestResponse>();
            var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
            RestResponse response = (RestResponse)await taskCompletion.Task;
            // The body is parsed into HomeViewModel with no status check, as the other readers do.
            var model = JsonConvert.DeserializeObject<HomeViewModel>(response.Content);
            return model;
        }
        /// <summary>
        /// method for Get User Data
        /// </summary>
        /// <param name="id">id</param>
        /// <returns></returns>
        public async Task<Dictionary<string, object>> GetUserData(int id)
        {
            try
            {
                // The placeholder is named {userId} while the method parameter is called id; the
                // segment name on the next line is what has to match.
                var req = new RestRequest(_restClient.GetPath("users") + "Employees/GetUserData/{userId}", Method.GET);
                // For id 3 the route becomes Employees/GetUserData/3.
                req.AddUrlSegment("userId", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                RestResponse response = (RestResponse)await taskCompletion.Task;
                // With a Dictionary<string, object> target, Newtonsoft keeps nested objects as
                // JObject and arrays as JArray, and reads whole numbers as long and decimals as
                // double. Callers must cast values accordingly.
                var model = JsonConvert.DeserializeObject<Dictionary<string, object>>(response.Content);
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
