using Portal.Gateways.Users.Core.Models;
using System;
using System.Threading.Tasks;
using RestSharp;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Responses;
using Portal.Presentation.Users.Business.Clients;
using Newtonsoft.Json;
using Portal.Shared.Core.Models;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Portal.Presentation.Users.Business.Models;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Identity;

namespace Portal.Presentation.Users.Business.Services
{
    /// <summary>
    /// Implements IRegisterService as a thin translator between method calls and HTTP requests;
    /// apart from the client it keeps nothing between calls, so the methods are independent of one
    /// another and may be called in any order.
    /// </summary>
    public class RegisterService : IRegisterService
    {
        /// <summary>
        /// Gateway client used twice per call: GetPath supplies the base path that every route is
        /// appended to, and ExecuteAsync sends the request and reports the reply through a
        /// callback. It is assigned only in the constructor.
        /// </summary>
        private readonly IGatewayRestClient _restClient;
        /// <summary>
        /// Stores the client exactly as given with no null check, so a null client only shows up on
        /// the first method call, as a NullReferenceException at the GetPath call; in methods with
        /// a catch block that exception is printed and rethrown.
        /// </summary>
        public RegisterService(IGatewayRestClient restClient)
        {
            _restClient = restClient;
        }
        /// <summary>
        /// Reads the whole code list with a parameterless GET to Register/GetCodes. A reply body of
        /// "[]" yields an empty list, while a body of JSON null yields a null list, so callers that
        /// enumerate the result cannot assume it is non-null.
        /// </summary>
        public async Task<List<Code>> GetCodes()
        {
            // The try/catch adds only console logging; the bare throw in the catch rethrows the
            // same exception object with its original stack trace, so callers observe exactly the
            // failure they would have seen without the block.
            try
            {
                // The route is concatenated straight onto GetPath's result with no separator
                // added, so the returned base has to end where "Register/GetCodes" can follow; for
                // example a base of "api/" produces the resource "api/Register/GetCodes".
                var req = new RestRequest(_restClient.GetPath("users")+ "Register/GetCodes", Method.GET);
                // The callback API offers nothing to await, so this source is the bridge: its Task
                // is completed by the callback on the next line and awaited on the line after.
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                // The await below finishes only when this callback calls SetResult, so a client
                // that never invokes the callback leaves the method pending forever. Because the
                // source was created without RunContinuationsAsynchronously, the rest of the
                // method may run synchronously on whichever thread invokes the callback.
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                // The cast to the concrete RestResponse requires the client to pass that class to
                // the callback; any other IRestResponse implementation makes the cast throw
                // InvalidCastException, which the catch here prints and rethrows.
                var response = (RestResponse)await taskCompletion.Task;
                // A body that is not JSON at all, such as an HTML error page beginning with "<",
                // makes Newtonsoft throw a JsonReaderException; a JSON object where an array is
                // expected throws a JsonSerializationException. Either is logged and rethrown
                // below.
                var model = JsonConvert.DeserializeObject<List<Code>>(response.Content);
                return model;
            }
            catch(Exception e)
            {
                // Writes the exception's full text (type, message and stack trace) to standard
                // output; this is the only record of the failure kept by this class.
                Console.WriteLine(e);
                throw;
            }            
        }
        

        /// <summary>
        /// Fetches one PendingRequestsModel for an employee. Unlike the methods around it there is
        /// no try block, so transport, cast and JSON errors reach the caller without being printed
        /// to the console first.
        /// </summary>
        public async Task<PendingRequestsModel> GetPendingApprovals(int empId)
        {            
                // The base is looked up with the key "Users"; the route carries no placeholder,
                // because the employee id travels in the query string instead.
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetPendingApprovals", Method.GET);
                // QueryString places the value in the URL regardless of the HTTP method; an empId
                // of 17 gives the query "?empId=17".
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<PendingRequestsModel>(response.Content);
                return model;           
        }

        /// <summary>
        /// Lists every adjustment with a parameterless GET; no filter, paging or employee id is
        /// sent, so the result size depends entirely on what the endpoint returns.
        /// </summary>
        public async Task<List<Adjustment>> GetAllAdjustment()
        {
            try
            {
                // The route has no placeholder and no parameters are added, so the request URL is
                // just the base plus "Register/GetAllAdjustment".
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAllAdjustment", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Adjustment>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Returns all adjustments for one employee as a list, since the id names an employee
        /// rather than a single adjustment record; an employee with none should come back as an
        /// empty array or null, depending on the body.
        /// </summary>
        public async Task<List<Adjustment>> GetAdjustmentById(int employeeId)
        {
            try
            {
                // The "{employeeId}" placeholder is filled by AddUrlSegment on the next line; the
                // two names must match exactly, otherwise the placeholder is not replaced and the
                // braces stay in the URL.
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAdjustmentById/{employeeId}", Method.GET);
                // The int is turned into text when the URL is built; for employeeId 42 the
                // resource becomes ".../Register/GetAdjustmentById/42".
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Adjustment>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Creates an adjustment by POSTing the whole model as JSON and reads back a
        /// SingleCommandResponse describing the outcome; success or failure of the command is
        /// reported in that object, not by an exception.
        /// </summary>
        public async Task<SingleCommandResponse> AddAdjustment(Adjustment adjustment)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/AddAdjustment", Method.POST);
                // RestSharp uses a RequestBody parameter's name as the body's content type, so
                // "application/json" here sets the Content-Type header. Newtonsoft's default
                // settings are used, so properties keep their declared names and null members are
                // written out as null; a null adjustment serializes to the literal "null".
                req.AddParameter("application/json", JsonConvert.SerializeObject(adjustment), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // The reply is interpreted as a SingleCommandResponse even when the server
                // answered with an error status; if the error body is valid JSON of another shape,
                // unmatched properties are ignored and the result simply has default values.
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
        /// Updates an adjustment with a PUT whose JSON body is the full model; no id is placed in
        /// the URL, so the endpoint has to identify the record from the body's own fields.
        /// </summary>
        public async Task<SingleCommandResponse> SaveAdjustment(Adjustment adjustment)
        {
            try
            {
                // Same route shape as the add call but with PUT and "SaveAdjustment", which is the
                // only thing that distinguishes update from create on the wire.
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/SaveAdjustment", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(adjustment), ParameterType.RequestBody);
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
        /// Removes an adjustment by sending the entire model in the body of a DELETE request rather
        /// than an id in the path; the reply is a SingleCommandResponse like the add and save
        /// calls.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteAdjustment(Adjustment adjustment)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/DeleteAdjustment", Method.DELETE);
                // RestSharp attaches the JSON body to the DELETE request just as it does for POST
                // and PUT, so the full serialized adjustment goes out.
                req.AddParameter("application/json", JsonConvert.SerializeObject(adjustment), ParameterType.RequestBody);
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
        /// Lists every attendance record with a parameterless GET to Register/GetAllAttendance and
        /// returns the deserialized list.
        /// </summary>
        public async Task<List<Attendance>> GetAllAttendance()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAllAttendance", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Attendance>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Returns one employee's attendance as AttendanceExtension items, a different element type
        /// from GetAllAttendance, so code switching between the two calls cannot reuse the same
        /// list type.
        /// </summary>
        public async Task<List<AttendanceExtension>> GetAttendanceById(int employeeId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAttendanceById/{employeeId}", Method.GET);
                // For employeeId 42 the request path ends in "GetAttendanceById/42"; the id is
                // formatted as a plain integer with no padding.
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<AttendanceExtension>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Creates an attendance record by POSTing the model as JSON; the SingleCommandResponse
        /// reply carries the outcome.
        /// </summary>
        public async Task<SingleCommandResponse> AddAttendance(Attendance attendance)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/AddAttendance", Method.POST);
                // The Attendance object is serialized in full, including null members, with
                // default Newtonsoft settings.
                req.AddParameter("application/json", JsonConvert.SerializeObject(attendance), ParameterType.RequestBody);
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
        /// Updates an attendance record with a PUT carrying the full model; the record is
        /// identified from the body only.
        /// </summary>
        public async Task<SingleCommandResponse> SaveAttendance(Attendance attendance)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/SaveAttendance", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(attendance), ParameterType.RequestBody);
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
        /// Deletes an attendance record by sending the full model as the DELETE body and returns
        /// the deserialized SingleCommandResponse.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteAttendance(Attendance attendance)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/DeleteAttendance", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(attendance), ParameterType.RequestBody);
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
        /// Lists every carry-forward record with a parameterless GET; the result is null if the
        /// body is JSON null.
        /// </summary>
        public async Task<List<CarryForward>> GetAllCarryForward()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAllCarryForward", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<CarryForward>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Returns the carry-forward records of one employee, the id going into the {employeeId}
        /// path segment; several records may come back.
        /// </summary>
        public async Task<List<CarryForward>> GetCarryForwardById(int employeeId)
        {
            try
            {
                // The placeholder name in braces and the name given to AddUrlSegment below must
                // agree for the id to be substituted.
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetCarryForwardById/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<CarryForward>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Creates a carry-forward record with a POST whose body is the serialized model.
        /// </summary>
        public async Task<SingleCommandResponse> AddCarryForward(CarryForward carryForward)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/AddCarryForward", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(carryForward), ParameterType.RequestBody);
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
        /// Updates a carry-forward record with a PUT of the serialized model; no id is sent apart
        /// from what the model itself contains.
        /// </summary>
        public async Task<SingleCommandResponse> SaveCarryForward(CarryForward carryForward)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/SaveCarryForward", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(carryForward), ParameterType.RequestBody);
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
        /// Deletes a carry-forward record by sending the serialized model as a DELETE body and
        /// reading back a SingleCommandResponse.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteCarryForward(CarryForward carryForward)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/DeleteCarryForward", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(carryForward), ParameterType.RequestBody);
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
        /// Lists every comp-off record with a parameterless GET to Register/GetAllCompOff.
        /// </summary>
        public async Task<List<CompOff>> GetAllCompOff()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAllCompOff", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<CompOff>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Returns all comp-off records for one employee; compare GetCompOffByCompOffId below,
        /// which takes a record id and returns a single object.
        /// </summary>
        public async Task<List<CompOff>> GetCompOffById(int employeeId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetCompOffById/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<CompOff>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Fetches exactly one CompOff by its own id. Because the target type is a single object, a
        /// reply that is a JSON array makes deserialization throw JsonSerializationException, and a
        /// body of JSON null returns null.
        /// </summary>
        public async Task<CompOff> GetCompOffByCompOffId(int compoffid)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetCompOffByCompOffId/{compoffid}", Method.GET);
                // For compoffid 7 the path ends in "GetCompOffByCompOffId/7"; the segment name is
                // lower case to match the placeholder in the route string above.
                req.AddUrlSegment("compoffid", compoffid);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<CompOff>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }        
        /// <summary>
        /// Creates a comp-off record by POSTing it as JSON; the outcome is read from the
        /// SingleCommandResponse.
        /// </summary>
        public async Task<SingleCommandResponse> AddCompOff(CompOff compOff)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/AddCompOff", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(compOff), ParameterType.RequestBody);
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
        /// Updates a comp-off record with a PUT of the full serialized model.
        /// </summary>
        public async Task<SingleCommandResponse> SaveCompOff(CompOff compOff)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/SaveCompOff", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(compOff), ParameterType.RequestBody);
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
        /// Deletes a comp-off record by sending the full model as a DELETE body.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteCompOff(CompOff compOff)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/DeleteCompOff", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(compOff), ParameterType.RequestBody);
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
        /// Lists every dashboard record with a parameterless GET and returns the deserialized list.
        /// </summary>
        public async Task<List<DashBoard>> GetAllDashBoard()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAllDashBoard", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<DashBoard>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Returns the dashboard records for one employee, with the id placed in the URL path.
        /// </summary>
        public async Task<List<DashBoard>> GetDashBoardById(int employeeId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetDashBoardById/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<DashBoard>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Creates a dashboard record through a POST with a JSON body.
        /// </summary>
        public async Task<SingleCommandResponse> AddDashBoard(DashBoard dashBoard)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/AddDashBoard", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(dashBoard), ParameterType.RequestBody);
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
        /// Updates a dashboard record through a PUT with a JSON body.
        /// </summary>
        public async Task<SingleCommandResponse> SaveDashBoard(DashBoard dashBoard)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/SaveDashBoard", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(dashBoard), ParameterType.RequestBody);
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
        /// Deletes a dashboard record by sending the full model in the body of a DELETE request.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteDashBoard(DashBoard dashBoard)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/DeleteDashBoard", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(dashBoard), ParameterType.RequestBody);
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
        /// Lists every earned-leave record with a parameterless GET.
        /// </summary>
        public async Task<List<EarnedLeave>> GetAllEarnedLeave()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAllEarnedLeave", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EarnedLeave>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Returns the earned-leave records for one employee, the id going into the {employeeId}
        /// segment.
        /// </summary>
        public async Task<List<EarnedLeave>> GetEarnedLeaveById(int employeeId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetEarnedLeaveById/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<EarnedLeave>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Creates an earned-leave record with a POST whose body is the serialized model.
        /// </summary>
        public async Task<SingleCommandResponse> AddEarnedLeave(EarnedLeave earnedLeave)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/AddEarnedLeave", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(earnedLeave), ParameterType.RequestBody);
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
        /// Updates an earned-leave record with a PUT whose body is the serialized model.
        /// </summary>
        public async Task<SingleCommandResponse> SaveEarnedLeave(EarnedLeave earnedLeave)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/SaveEarnedLeave", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(earnedLeave), ParameterType.RequestBody);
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
        /// Deletes an earned-leave record by sending the serialized model as the DELETE body.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteEarnedLeave(EarnedLeave earnedLeave)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/DeleteEarnedLeave", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(earnedLeave), ParameterType.RequestBody);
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
        /// Lists every leave record with a parameterless GET; the element type is Leaves, the same
        /// type the add, save and delete calls send.
        /// </summary>
        public async Task<List<Leaves>> GetAllLeave()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAllLeave", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Leaves>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Fetches one leave record by the leave's own id and deserializes it as a single Leaves
        /// object; an array reply would make deserialization throw.
        /// </summary>
        public async Task<Leaves> GetLeaveByLeaveId(int leaveid)
        {
            try
            {
                // The placeholder is "{leaveid}" in lower case, and the segment added below uses
                // the same spelling so the substitution takes place.
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetLeaveByLeaveId/{leaveid}", Method.GET);
                req.AddUrlSegment("leaveid", leaveid);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Leaves>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Despite the similar name, this takes an employee id and returns a list of that
        /// employee's leaves, not a single leave.
        /// </summary>
        public async Task<List<Leaves>> GetLeaveById(int employeeId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetLeaveById/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Leaves>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Returns the leaves linked to a reporting manager; the manager's number goes into the
        /// path, for example 12 gives ".../GetLeaveByReportingManager/12".
        /// </summary>
        public async Task<List<Leaves>> GetLeaveByReportingManager(int reportingManager)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetLeaveByReportingManager/{reportingManager}", Method.GET);
                req.AddUrlSegment("reportingManager", reportingManager);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Leaves>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Creates a leave record with a POST of the serialized Leaves model; validation against
        /// location rules is a separate call (ValidateLeave below).
        /// </summary>
        public async Task<SingleCommandResponse> AddLeave(Leaves leave)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/AddLeave", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(leave), ParameterType.RequestBody);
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
        /// Updates a leave record with a PUT of the full model.
        /// </summary>
        public async Task<SingleCommandResponse> SaveLeave(Leaves leave)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/SaveLeave", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(leave), ParameterType.RequestBody);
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
        /// Deletes a leave record by sending the full model as a DELETE body.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteLeave(Leaves leave)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/DeleteLeave", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(leave), ParameterType.RequestBody);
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
        /// Lists every shift record with a parameterless GET.
        /// </summary>
        public async Task<List<Shift>> GetAllShift()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAllShift", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Shift>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the shifts assigned to one employee, the id going into the URL path.
        /// </summary>
        public async Task<List<Shift>> GetShiftById(int employeeId)
        {   
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetShiftById/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Shift>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Takes a list. The ids are joined with commas into the single {ShiftId} segment, not sent
        /// as one segment per id.
        /// </summary>
        public async Task<List<Shift>> GetShiftByShiftId(List<int> ShiftId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetShiftByShiftId/{ShiftId}", Method.GET);
                // For the list [4, 9] the segment becomes "4,9" and the path ends in
                // "GetShiftByShiftId/4,9"; an empty list yields an empty segment, so the path ends
                // with "GetShiftByShiftId/". A null list makes string.Join throw
                // ArgumentNullException, which the catch prints and rethrows.
                req.AddUrlSegment("ShiftId", string.Join(",", ShiftId));
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Shift>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Creates a shift with a POST of the serialized Shift; for several shifts at once see
        /// AddShifts, which returns a BatchCommandResponse.
        /// </summary>
        public async Task<SingleCommandResponse> AddShift(Shift shift)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/AddShift", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(shift), ParameterType.RequestBody);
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
        /// Updates a shift with a PUT of the serialized Shift model.
        /// </summary>
        public async Task<SingleCommandResponse> SaveShift(Shift shift)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/SaveShift", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(shift), ParameterType.RequestBody);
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
        /// Deletes a shift by sending the serialized model as a DELETE body.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteShift(Shift shift)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/DeleteShift", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(shift), ParameterType.RequestBody);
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
        /// Lists every shift-swap record with a parameterless GET.
        /// </summary>
        public async Task<List<ShiftSwap>> GetAllShiftSwap()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAllShiftSwap", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<ShiftSwap>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Returns the shift swaps raised by one employee, identified in the URL path.
        /// </summary>
        public async Task<List<ShiftSwap>> GetShiftSwapById(int employeeId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetShiftSwapById/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<ShiftSwap>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Returns the shift swaps in which the given person is the other party of the swap; the id
        /// fills the {swapPersonId} segment.
        /// </summary>
        public async Task<List<ShiftSwap>> GetShiftSwapBySwapPersonId(int swapPersonId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetShiftSwapBySwapPersonId/{swapPersonId}", Method.GET);
                req.AddUrlSegment("swapPersonId", swapPersonId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<ShiftSwap>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Fetches one ShiftSwap by its own id; the result is a single object, so a list-shaped
        /// reply would fail to deserialize.
        /// </summary>
        public async Task<ShiftSwap> GetShiftSwapBySwapId(int shiftswapid)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetShiftSwapBySwapId/{shiftswapid}", Method.GET);
                req.AddUrlSegment("shiftswapid", shiftswapid);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ShiftSwap>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }        
        /// <summary>
        /// Creates a shift swap with a POST whose body is the serialized model.
        /// </summary>
        public async Task<SingleCommandResponse> AddShiftSwap(ShiftSwap shiftSwap)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/AddShiftSwap", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(shiftSwap), ParameterType.RequestBody);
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
        /// Updates a shift swap with a PUT whose body is the serialized model.
        /// </summary>
        public async Task<SingleCommandResponse> SaveShiftSwap(ShiftSwap shiftSwap)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/SaveShiftSwap", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(shiftSwap), ParameterType.RequestBody);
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
        /// Deletes a shift swap by sending the serialized model as a DELETE body.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteShiftSwap(ShiftSwap shiftSwap)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/DeleteShiftSwap", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(shiftSwap), ParameterType.RequestBody);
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
        /// Lists every timesheet entry with a parameterless GET; the element type is TimeSheets.
        /// </summary>
        public async Task<List<TimeSheets>> GetAllTimeSheet()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetAllTimeSheet", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<TimeSheets>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Returns one employee's timesheet entries, the id going into the path.
        /// </summary>
        public async Task<List<TimeSheets>> GetTimeSheetById(int employeeId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/GetTimeSheetById/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<TimeSheets>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Creates a single timesheet entry and reads back a SingleCommandResponse; the plural
        /// AddTimeSheets below sends a list and reads a BatchCommandResponse.
        /// </summary>
        public async Task<SingleCommandResponse> AddTimeSheet(TimeSheets timeSheet)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/AddTimeSheet", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(timeSheet), ParameterType.RequestBody);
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
        /// Creates many timesheet entries in one POST by serializing the list as a JSON array; an
        /// empty list is sent as "[]", so an empty batch still produces a request.
        /// </summary>
        public async Task<BatchCommandResponse> AddTimeSheets(List<TimeSheets> timeSheetlist)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/AddTimeSheets", Method.POST);
                // The body is the array itself, not an object wrapping it, so the endpoint
                // receives "[{...},{...}]".
                req.AddParameter("application/json", JsonConvert.SerializeObject(timeSheetlist), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // The reply shape changes to BatchCommandResponse here because the body carried
                // several records.
                var model = JsonConvert.DeserializeObject<BatchCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Updates a single timesheet entry with a PUT of the serialized model.
        /// </summary>
        public async Task<SingleCommandResponse> SaveTimeSheet(TimeSheets timeSheet)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/SaveTimeSheet", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(timeSheet), ParameterType.RequestBody);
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
        /// Updates many timesheet entries with one PUT whose body is the serialized list; the reply
        /// is a BatchCommandResponse.
        /// </summary>
        public async Task<BatchCommandResponse> SaveTimeSheets(List<TimeSheets> timeSheetList)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/SaveTimeSheets", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(timeSheetList), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<BatchCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Deletes a timesheet entry by sending the serialized model as a DELETE body.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteTimeSheet(TimeSheets timeSheet)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Register/DeleteTimeSheet", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(timeSheet), ParameterType.RequestBody);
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
        /// Only the employee id is sent, as a path segment; no month or year leaves this method, so
        /// any choice of month is made by the endpoint.
        /// </summary>
        public async Task<List<Attendance>> GetAttendanceByMonthAndId(int employeeId)
        {
            try
            {
                // Unlike the CRUD calls above, this and every method below pass "users" in lower
                // case to GetPath.
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetAttendanceByMonthAndId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Attendance>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Returns one employee's shifts with only the id in the path; as with the attendance
        /// variant above, no month is passed from here.
        /// </summary>
        public async Task<List<Shift>> GetShiftByMonthAndId(int employeeId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetShiftByMonthAndId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Shift>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Creates many shifts with one POST of the serialized list and returns a
        /// BatchCommandResponse; an empty list is still sent, as "[]".
        /// </summary>
        public async Task<BatchCommandResponse> AddShifts(List<Shift> shiftList)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/AddShifts", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(shiftList), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<BatchCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Both parameters default to 0, and the defaults are sent rather than omitted, so a call
        /// with no arguments produces "?year=0&amp;month=0"; the meaning of 0 is decided by the
        /// endpoint.
        /// </summary>
        public async Task<List<Attendance>> GetAllAttendanceByMonth(int year = 0, int month = 0)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetAllAttendanceByMonth", Method.GET);
                // Year and month are separate query values; for March 2024 the query reads
                // "year=2024&month=3".
                req.AddParameter("year", year, ParameterType.QueryString);
                req.AddParameter("month", month, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Attendance>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Mirrors GetAllAttendanceByMonth for shifts: both values default to 0 and both are always
        /// placed in the query string.
        /// </summary>
        public async Task<List<Shift>> GetAllShiftByMonth(int year = 0, int month = 0)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetAllShiftByMonth", Method.GET);
                req.AddParameter("year", year, ParameterType.QueryString);
                req.AddParameter("month", month, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Shift>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Asks the endpoint for a leave day count over a date range and returns it as a float, so
        /// fractional results such as 0.5 come through unchanged.
        /// </summary>
        public async Task<float> GetLeaveCount( int id, DateTime fromdate, DateTime todate, string currentLocation, bool isLOP, Guid duration)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetLeaveCount", Method.GET);
                req.AddParameter("id", id, ParameterType.QueryString);
                // The DateTime values are turned into text with their ToString when the URL is
                // built, so their text form follows the current culture of the process rather than
                // a fixed format.
                req.AddParameter("fromdate", fromdate, ParameterType.QueryString);
                req.AddParameter("todate", todate, ParameterType.QueryString);
                req.AddParameter("currentLocation", currentLocation, ParameterType.QueryString);
                // A bool is sent as "True" or "False", capitalized as bool.ToString produces it.
                req.AddParameter("isLOP", isLOP, ParameterType.QueryString);
                // The Guid is sent in its default hyphenated form, 32 hex digits in 8-4-4-4-12
                // groups.
                req.AddParameter("duration", duration, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // A body of "1.5" yields 1.5 and "2" yields 2.0; a JSON object or array in place
                // of a number makes deserialization throw, and the exception is logged and
                // rethrown.
                var model = JsonConvert.DeserializeObject<float>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Counterpart of GetLeaveCount for comp-off days, with an isShift flag and no duration; it
        /// has no try block, so failures are not printed before reaching the caller.
        /// </summary>
        public async Task<float> GetCompCount(int id, DateTime fromdate, DateTime todate, bool isShift, string currentLocation)
        {            
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetCompCount", Method.GET);
                req.AddParameter("id", id, ParameterType.QueryString);
                req.AddParameter("fromdate", fromdate, ParameterType.QueryString);
                req.AddParameter("todate", todate, ParameterType.QueryString);
                req.AddParameter("isShift", isShift, ParameterType.QueryString);
                req.AddParameter("currentLocation", currentLocation, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<float>(response.Content);
                return model;       
        }

        /// <summary>
        /// Sends a comp-off for validation as a POST body and returns the ModelStateResponse;
        /// nothing is created by this call as far as the request shows, since it targets
        /// ValidateComp rather than AddCompOff.
        /// </summary>
        public async Task<ModelStateResponse> ValidateComp(CompOff comp)
        {            
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ValidateComp", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(comp), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ModelStateResponse>(response.Content);
                return model;            
        }

        /// <summary>
        /// Combines a JSON body and a query value on one POST: the leave travels in the body and
        /// currentLocation in the URL, for example "?currentLocation=X".
        /// </summary>
        public async Task<ModelStateResponse> ValidateLeave(Leaves leave, string currentLocation)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ValidateLeave", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(leave), ParameterType.RequestBody);
                // Query-string parameters stay in the URL even on a POST with a body, so the
                // endpoint has to read location from the query and the leave from the body.
                req.AddParameter("currentLocation", currentLocation, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ModelStateResponse>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts a shift swap for validation and returns the resulting ModelStateResponse.
        /// </summary>
        public async Task<ModelStateResponse> ValidateShiftSwap(ShiftSwap shift)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ValidateShiftSwap", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(shift), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ModelStateResponse>(response.Content);
                return model;
        }

        /// <summary>
        /// Lists shift data for a project; month defaults to 0 and is always sent, so
        /// "?projectCode=&lt;guid&gt;&amp;month=0" goes out when no month is given.
        /// </summary>
        public async Task<List<shiftData>> GetEmployeesByProject(Guid projectCode, int month = 0)
        {            
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetEmployeesByProject", Method.GET);
                req.AddParameter("projectCode", projectCode, ParameterType.QueryString);
                req.AddParameter("month", month, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<shiftData>>(response.Content);
                return model;            
        }

        /// <summary>
        /// Fetches a DashBoardViewModel built from a holiday type, a location and a user id, all
        /// three sent as query values.
        /// </summary>
        public async Task<DashBoardViewModel> LeaveManagement(string holidayType, string currentLocation, int userId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/LeaveManagement", Method.GET);
                req.AddParameter("holidayType", holidayType, ParameterType.QueryString);
                req.AddParameter("currentLocation", currentLocation, ParameterType.QueryString);
                req.AddParameter("userId", userId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<DashBoardViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Returns dates as a List of DateTime; Newtonsoft parses ISO 8601 strings in the reply,
        /// such as "2024-01-15T00:00:00", into DateTime values.
        /// </summary>
        public async Task<List<DateTime>> GetShiftAndSwapDates(int employeeId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetShiftAndSwapDates", Method.GET);
                req.AddParameter("employeeId", employeeId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<DateTime>>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts the filter model as the JSON body and the paging values and employee id as query
        /// values, and returns a ShiftViewModel; page 2 with pageSize 10 gives
        /// "page=2&amp;pageSize=10" in the query.
        /// </summary>
        public async Task<ShiftViewModel> ShiftSwap(FiltersModel filters, int page, int pageSize, int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ShiftSwap", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ShiftViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts filters as the body with paging, employee, leave type and carry-forward flag in
        /// the query; Iscarryforward defaults to false and is then sent as "False".
        /// </summary>
        public async Task<LeaveViewModel> DashboardDetails(FiltersModel filters, int page, int pageSize, int empId,Guid? leaveType, bool Iscarryforward = false)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/DashboardDetails", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                req.AddParameter("leaveType", leaveType, ParameterType.QueryString);
                req.AddParameter("Iscarryforward", Iscarryforward, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<LeaveViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Parameter order differs from the other paged calls, with empId before page and pageSize,
        /// so positional callers must pass the employee id second.
        /// </summary>
        public async Task<DashBoardViewModel> Adjustments(FiltersModel filters, int empId, int page, int pageSize)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/Adjustments", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<DashBoardViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts filters as the body and adds employee, paging and location to the query; the reply
        /// is read as a LeaveViewModel.
        /// </summary>
        public async Task<LeaveViewModel> LeaveSummary(FiltersModel filters, int empId, int page, int pageSize, string currentLocation)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/LeaveSummary", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                req.AddParameter("currentLocation", currentLocation, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<LeaveViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Asks the endpoint to send a leave e-mail; the three flags default to false and are
        /// always sent. The response is awaited but its content is not read, so the caller learns
        /// only that a reply arrived, not whether sending succeeded.
        /// </summary>
        public async Task LeaveEmailTrigger(Leaves leave, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/LeaveEmailTrigger", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(leave), ParameterType.RequestBody);
                // ccMaildIds goes into the query string as one value, in whatever form the caller
                // built it.
                req.AddParameter("ccMaildIds", ccMaildIds, ParameterType.QueryString);
                req.AddParameter("isEdited", isEdited, ParameterType.QueryString);
                req.AddParameter("isCancelled", isCancelled, ParameterType.QueryString);
                req.AddParameter("isApply", isApply, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
        }

        /// <summary>
        /// Same e-mail trigger as for leaves, with a comp-off in the body; completion means only
        /// that a response came back.
        /// </summary>
        public async Task CompEmailTrigger(CompOff comp, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/CompEmailTrigger", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(comp), ParameterType.RequestBody);
                req.AddParameter("ccMaildIds", ccMaildIds, ParameterType.QueryString);
                req.AddParameter("isEdited", isEdited, ParameterType.QueryString);
                req.AddParameter("isCancelled", isCancelled, ParameterType.QueryString);
                req.AddParameter("isApply", isApply, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
        }

        /// <summary>
        /// Same e-mail trigger for a shift swap; the reply body is not examined.
        /// </summary>
        public async Task ShiftSwapEmailTrigger(ShiftSwap shiftswap, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ShiftSwapEmailTrigger", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(shiftswap), ParameterType.RequestBody);
                req.AddParameter("ccMaildIds", ccMaildIds, ParameterType.QueryString);
                req.AddParameter("isEdited", isEdited, ParameterType.QueryString);
                req.AddParameter("isCancelled", isCancelled, ParameterType.QueryString);
                req.AddParameter("isApply", isApply, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
        }

        /// <summary>
        /// Posts filters as the body with paging and employee id in the query and returns a page of
        /// leave requests as a LeaveViewModel.
        /// </summary>
        public async Task<LeaveViewModel> LeaveRequest(FiltersModel filters, int page, int pageSize, int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/LeaveRequest", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<LeaveViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts filters with paging and employee id and reads the reply as a LeaveViewModel, the
        /// same view type used for leave requests.
        /// </summary>
        public async Task<LeaveViewModel> CompOffRequest(FiltersModel filters, int page, int pageSize, int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/CompOffRequest", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<LeaveViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts filters with paging and employee id and returns a ShiftViewModel of shift-swap
        /// requests.
        /// </summary>
        public async Task<ShiftViewModel> ShiftSwapRequest(FiltersModel filters, int page, int pageSize, int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ShiftSwapRequest", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ShiftViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Sends a leave with an approval flag; approval true is sent as "approval=True", false as
        /// "approval=False", and empId names the employee acting on it. The reply is a
        /// ModelStateResponse.
        /// </summary>
        public async Task<ModelStateResponse> ApproveLeave(Leaves leave, bool approval, int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ApproveLeave", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(leave), ParameterType.RequestBody);
                req.AddParameter("approval", approval, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ModelStateResponse>(response.Content);
                return model;
        }

        /// <summary>
        /// Same approval flow for a comp-off: model in the body, decision and acting employee in
        /// the query.
        /// </summary>
        public async Task<ModelStateResponse> ApproveCompOff(CompOff compoff, bool approval, int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ApproveCompOff", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(compoff), ParameterType.RequestBody);
                req.AddParameter("approval", approval, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ModelStateResponse>(response.Content);
                return model;
        }

        /// <summary>
        /// Same approval flow for a shift swap: model in the body, decision and acting employee in
        /// the query.
        /// </summary>
        public async Task<ModelStateResponse> ApproveShiftSwap(ShiftSwap shiftswap, bool approval, int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ApproveShiftSwap", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(shiftswap), ParameterType.RequestBody);
                req.AddParameter("approval", approval, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ModelStateResponse>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts filters with paging and employee id and returns a TimeSheetViewModel page.
        /// </summary>
        public async Task<TimeSheetViewModel> TimeSheet(FiltersModel filters, int page, int pageSize, int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/TimeSheet", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<TimeSheetViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// selectedDate is a string and is sent untouched, so its format is whatever the caller
        /// supplies; the other four values are added as query text too.
        /// </summary>
        public async Task<List<TimeSheetDisplayData>> GetTimeSheetDates(string selectedDate, Guid projectCode, string currentLocation, int empId,int pageSize)
        {            
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetTimeSheetDates", Method.GET);
                req.AddParameter("selectedDate", selectedDate, ParameterType.QueryString);
                req.AddParameter("projectCode", projectCode, ParameterType.QueryString);
                req.AddParameter("currentLocation", currentLocation, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<TimeSheetDisplayData>>(response.Content);
                return model;
        }

        /// <summary>
        /// Sends seven values in the query of a GET; year is added after page, so it appears in
        /// that position in the URL, which makes no difference to the values sent.
        /// </summary>
        public async Task<TimeSheetViewModel> TimeSheetEvent(int month, int year, Guid projectCode, int page, int pageSize, int empId, int UserId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/TimeSheetEvent", Method.GET);
                req.AddParameter("month", month, ParameterType.QueryString);
                req.AddParameter("projectCode", projectCode, ParameterType.QueryString);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("year", year, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                req.AddParameter("UserId", UserId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<TimeSheetViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts a list of timesheet entries as a JSON array body and eight control values in the
        /// query, including the submit and mailApproval flags, and returns the display rows as a
        /// list.
        /// </summary>
        public async Task<List<TimeSheetDisplayData>> ApplyTimeSheet(List<TimeSheets> timeSheet, Guid projectcode, bool submit, string currentLocation, int empId, int pageSize, DateTime WeekendDate, bool mailApproval, string ccMaildIds)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ApplyTimeSheet", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(timeSheet), ParameterType.RequestBody);
                req.AddParameter("projectcode", projectcode, ParameterType.QueryString);
                req.AddParameter("submit", submit, ParameterType.QueryString);
                req.AddParameter("currentLocation", currentLocation, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                // WeekendDate is a DateTime sent through its ToString, so its text form follows
                // the current culture like the other date parameters.
                req.AddParameter("WeekendDate", WeekendDate, ParameterType.QueryString);
                req.AddParameter("mailApproval", mailApproval, ParameterType.QueryString);
                req.AddParameter("ccMaildIds", ccMaildIds, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<TimeSheetDisplayData>>(response.Content);
                return model;
        }

        /// <summary>
        /// Requests a timesheet e-mail with a GET; month, year and date are optional and default to
        /// null. The reply is awaited but not read.
        /// </summary>
        public async Task TimesheetEmail(int employId, int reportingmanager, bool isApply, bool Approved, string ccMaildIds, int? month = null, int? year = null, DateTime? date = null)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/TimesheetEmail", Method.GET);
                req.AddParameter("employId", employId, ParameterType.QueryString);
                req.AddParameter("reportingmanager", reportingmanager, ParameterType.QueryString);
                req.AddParameter("isApply", isApply, ParameterType.QueryString);
                req.AddParameter("Approved", Approved, ParameterType.QueryString);
                req.AddParameter("ccMaildIds", ccMaildIds, ParameterType.QueryString);
                req.AddParameter("month", month, ParameterType.QueryString);
                req.AddParameter("year", year, ParameterType.QueryString);
                req.AddParameter("date", date, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
        }

        /// <summary>
        /// Posts filters with paging and employee id and returns a TimeSheetViewModel listing
        /// timesheets for approval.
        /// </summary>
        public async Task<TimeSheetViewModel> TimeSheetApproval(FiltersModel filters, int page, int pageSize, int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/TimeSheetApproval", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<TimeSheetViewModel>(response.Content);
                return model;            
        }

        /// <summary>
        /// Approves or rejects timesheets through a GET whose query carries the decision, the ids
        /// involved, the mail options and optional remarks; the reply is read as ApprovalData.
        /// </summary>
        public async Task<ApprovalData> ApproveTimeSheet(int? timesheetId, bool Approved, int employId, int UserId, bool mailApproval, string ccMaildIds, List<int> timeIds = null, string remarks = null)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ApproveTimeSheet", Method.GET);
                req.AddParameter("timesheetId", timesheetId, ParameterType.QueryString);
                req.AddParameter("Approved", Approved, ParameterType.QueryString);
                req.AddParameter("employId", employId, ParameterType.QueryString);
                req.AddParameter("UserId", UserId, ParameterType.QueryString);
                req.AddParameter("mailApproval", mailApproval, ParameterType.QueryString);
                req.AddParameter("ccMaildIds", ccMaildIds, ParameterType.QueryString);
                req.AddParameter("remarks", remarks, ParameterType.QueryString);
                // The ids are added one parameter each under the same name with RestSharp's
                // default GetOrPost type, which goes into the query string on a GET. For [3, 5]
                // the query gains "timeIds=3&timeIds=5", and a null list adds nothing because of
                // the null-conditional call.
                timeIds?.ForEach(t => req.AddParameter("timeIds", t));
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ApprovalData>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts filters with paging and employee id and returns an AttendanceViewModel page.
        /// </summary>
        public async Task<AttendanceViewModel> Attendance(FiltersModel filters, int page, int pageSize, int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/Attendance", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<AttendanceViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts filters with paging and employee id and returns a ShiftViewModel page of shifts.
        /// </summary>
        public async Task<ShiftViewModel> Shift(FiltersModel filters, int page, int pageSize, int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/Shift", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("page", page, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ShiftViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Returns calendar events for one employee, whose id is sent as a query value rather than
        /// a path segment.
        /// </summary>
        public async Task<List<CalendarEvents>> GetEvents(int empId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetEvents", Method.GET);
                req.AddParameter("empId", empId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<CalendarEvents>>(response.Content);
                return model;
        }

        /// <summary>
        /// Returns holidays matching a type and a location, both sent as query strings exactly as
        /// given.
        /// </summary>
        public async Task<List<HolidayData>> GetAllHoliday(string holidayType, string currentLocation)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetAllHoliday", Method.GET);
                req.AddParameter("holidayType", holidayType, ParameterType.QueryString);
                req.AddParameter("currentLocation", currentLocation, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<HolidayData>>(response.Content);
                return model;
        }

        /// <summary>
        /// Returns the holidays for an id, a year and a location; for year 2024 the query includes
        /// "year=2024".
        /// </summary>
        public async Task<List<HolidayData>> GetHolidayDates(int id, int year, string location)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetHolidayDates", Method.GET);
                req.AddParameter("id", id, ParameterType.QueryString);
                req.AddParameter("year", year, ParameterType.QueryString);
                req.AddParameter("location", location, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<HolidayData>>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts a leave to UpdateLeaveByType and returns the SingleCommandResponse; it uses POST
        /// rather than the PUT used by SaveLeave.
        /// </summary>
        public async Task<SingleCommandResponse> UpdateLeaveByType(Leaves leaves)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/UpdateLeaveByType", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(leaves), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts a comp-off to UpdateDashBoardCompOff and returns the SingleCommandResponse.
        /// </summary>
        public async Task<SingleCommandResponse> UpdateDashBoardCompOff(CompOff compoff)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/UpdateDashBoardCompOff", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(compoff), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;            
        }

        /// <summary>
        /// The request is built on the Register/GetWeeklyTimeSheet route and deserialized as
        /// TimeSheetViewModel. The route string and the result type must agree for this call to
        /// succeed.
        /// </summary>
        public async Task<TimeSheetViewModel> GetWeeklyTimeSheet(int id, string selectedDates, string location,Guid projectcode, int pageSize)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetWeeklyTimeSheet", Method.GET);
                req.AddParameter("id", id, ParameterType.QueryString);
                // selectedDates is a single string passed through as given, so if it lists several
                // dates their separator is whatever the caller used.
                req.AddParameter("selectedDates", selectedDates, ParameterType.QueryString);
                req.AddParameter("location", location, ParameterType.QueryString);
                req.AddParameter("projectcode", projectcode, ParameterType.QueryString);
                req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<TimeSheetViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Validates a conference booking posted as JSON; isOverallValidate defaults to false and
        /// is always sent in the query.
        /// </summary>
        public async Task<ModelStateResponse> ValidateBooking(ConferenceBooking booking, bool isOverallValidate = false)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ValidateBooking", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(booking), ParameterType.RequestBody);
                req.AddParameter("isOverallValidate", isOverallValidate, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ModelStateResponse>(response.Content);
                return model;
        }

        /// <summary>
        /// Posts the filter model with the id in the query and returns a ConferenceViewModel.
        /// </summary>
        public async Task<ConferenceViewModel> ConferenceBooking(int id, FiltersModel filters)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ConferenceBooking", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
                req.AddParameter("id", id, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ConferenceViewModel>(response.Content);
                return model;
        }

        /// <summary>
        /// Sends the typed search term as a query value and returns the matching suggestions; the
        /// term is URL-encoded by RestSharp, so spaces and symbols are safe to pass.
        /// </summary>
        public async Task<List<AutoCompleteModel>> AutoComplete(string term)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/AutoComplete", Method.GET);
                req.AddParameter("term", term, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<AutoCompleteModel>>(response.Content);
                return model;
        }

        /// <summary>
        /// Returns the suggestion entries tied to an existing conference booking, identified by
        /// conferenceId in the query.
        /// </summary>
        public async Task<List<AutoCompleteModel>> EditAutoCompleteValue(int conferenceId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/EditAutoCompleteValue", Method.GET);
                req.AddParameter("conferenceId", conferenceId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<AutoCompleteModel>>(response.Content);
                return model;            
        }

        /// <summary>
        /// Posts a booking as JSON together with an id in the query and returns a
        /// ModelStateResponse with the result.
        /// </summary>
        public async Task<ModelStateResponse> BlockConferenceRoom(int id, ConferenceBooking ConferenceBookings)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/BlockConferenceRoom", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(ConferenceBookings), ParameterType.RequestBody);
                req.AddParameter("id", id, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ModelStateResponse>(response.Content);
                return model;
        }

        /// <summary>
        /// Returns conference bookings for the given id through a GET with the id in the query.
        /// </summary>
        public async Task<List<ConferenceBooking>> GetConferenceEvents(int id)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetConferenceEvents", Method.GET);
                req.AddParameter("id", id, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<ConferenceBooking>>(response.Content);
                return model;
        }

        /// <summary>
        /// A POST with no body at all: both ids travel in the query string, for example
        /// "?conferenceId=8&amp;employeeId=42".
        /// </summary>
        public async Task<ModelStateResponse> DeleteBooking(int conferenceId, int employeeId)
        {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/DeleteBooking", Method.POST);
                req.AddParameter("conferenceId", conferenceId, ParameterType.QueryString);
                req.AddParameter("employeeId", employeeId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ModelStateResponse>(response.Content);
                return model;
        }

        /// <summary>
        /// Lists every conference booking with a parameterless GET; this and the two methods below
        /// again print exceptions before rethrowing.
        /// </summary>
        public async Task<List<ConferenceBooking>> GetAllBooking()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/GetAllBooking", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<ConferenceBooking>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        
        /// <summary>
        /// Posts the filter model as JSON and returns a ConferenceViewModel for the calendar; only
        /// the body carries data, with no query values.
        /// </summary>
        public async Task<ConferenceViewModel> ConferenceCalendar(FiltersModel filter)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ConferenceCalendar", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(filter), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<ConferenceViewModel>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Sends only the manager id, as a query value on a GET, and reads the outcome as a
        /// ModelStateResponse; no list of timesheets is passed, so which entries are approved is
        /// decided by the endpoint.
        /// </summary>
        public async Task<ModelStateResponse> ApproveAllTimeSheet(int managerId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Register/ApproveAllTimeSheet", Method.GET);
                req.AddParameter("managerId", managerId, ParameterType.QueryString);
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
