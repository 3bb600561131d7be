/*
 * Forwards food coupon and coupon criteria operations to a remote users gateway over HTTP and
 * turns the JSON replies into model objects. Every method builds a RestSharp request from the
 * route prefix that the injected client returns plus a fixed FoodCoupon action. It attaches ids as
 * URL segments, filters or paging as query values, or the serialized model as a JSON body. It then
 * waits on the client's callback-style ExecuteAsync through a TaskCompletionSource and
 * deserializes the response content with Newtonsoft.Json into the return type. Apart from
 * FoodCoupons, each method writes any exception to the console and rethrows it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Presentation.Users.Business.Clients;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using RestSharp;

namespace Portal.Presentation.Users.Business.Services
{
    public class FoodCouponService : IFoodCouponService
    {
        /// <summary>
        /// This is the only state, and every call shares it: it supplies route prefixes and
        /// performs the HTTP exchange, so the service itself keeps nothing between requests.
        /// </summary>
        private readonly IGatewayRestClient _restClient;
        
        public FoodCouponService(IGatewayRestClient restClient)
        {
            _restClient = restClient;
        }
        
        /// <summary>
        /// Fetches every coupon with a GET request; the reply body is read as a JSON array of
        /// coupons.
        /// </summary>
        public async Task<List<Coupon>> GetAllCoupon()
        {
            try
            {
               
                    // No separator is inserted between the prefix and the action, so the URL is
                    // exactly the GetPath result followed by "FoodCoupon/GetAllCoupon".
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/GetAllCoupon", Method.GET);
                // ExecuteAsync reports its result through a callback rather than a task; the
                // TaskCompletionSource turns that callback into something awaitable, so the method
                // resumes only once the callback has set the response.
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                // The awaited IRestResponse is cast to the concrete RestResponse before its
                // Content is read.
                var response = (RestResponse)await tsk.Task;
               // Content is the raw response text; Newtonsoft maps the JSON property names onto
               // Coupon members to build the list.
               var model = JsonConvert.DeserializeObject<List<Coupon>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                // The exception is printed to standard output, then rethrown with a bare throw,
                // which keeps the original stack trace for the caller.
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Although it takes a single id, the reply is read as a list of coupons, so the endpoint's
        /// body is parsed as a JSON array.
        /// </summary>
        public async Task<List<Coupon>> GetCouponById(int id)
        {
            try
            {
                
                    // {id} is a RestSharp placeholder that AddUrlSegment below replaces, so id 42
                    // gives a URL ending in "FoodCoupon/GetCouponById/42".
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/GetCouponById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
               var model = JsonConvert.DeserializeObject<List<Coupon>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Same request shape as GetCouponById but keyed by employee: employeeId 7 produces a URL
        /// ending in "GetCouponByEmpId/7".
        /// </summary>
        public async Task<List<Coupon>> GetCouponByEmpId(int employeeId)
        {
            try
            {
                
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/GetCouponByEmpId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
               var model = JsonConvert.DeserializeObject<List<Coupon>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Creates a coupon by POSTing it as JSON and returns the gateway reply deserialized as a
        /// SingleCommandResponse.
        /// </summary>
        public async Task<SingleCommandResponse> AddCoupon(Coupon coupon)
        {
            try
            {
             
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/AddCoupon", Method.POST);
                // With ParameterType.RequestBody, RestSharp uses the parameter name as the content
                // type, so the serialized coupon is sent as the raw body labelled
                // "application/json".
                req.AddParameter("application/json", JsonConvert.SerializeObject(coupon), ParameterType.RequestBody);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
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
        /// Uses the same JSON body handling as AddCoupon, but sends it with PUT to the SaveCoupon
        /// action.
        /// </summary>
        public async Task<SingleCommandResponse> SaveCoupon(Coupon coupon)
        {
            try
            {
                
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/SaveCoupon", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(coupon), ParameterType.RequestBody);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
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
        /// The coupon to delete travels as a JSON body on a DELETE request rather than as a URL
        /// segment, so the whole object is serialized, not just an id.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteCoupon(Coupon coupon)
        {
            try
            {
                
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/DeleteCoupon", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(coupon), ParameterType.RequestBody);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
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
        /// The criteria methods mirror the coupon methods one for one, differing only in action
        /// names and in reading CouponCriteria instead of Coupon.
        /// </summary>
        public async Task<List<CouponCriteria>> GetAllCouponCriteria()
        {
            try
            {
               
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/GetAllCouponCriteria", Method.GET);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
               var model = JsonConvert.DeserializeObject<List<CouponCriteria>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// As with coupons, a lookup by a single id is still parsed as a list.
        /// </summary>
        public async Task<List<CouponCriteria>> GetCouponCriteriaById(int id)
        {
            try
            {
                
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/GetCouponCriteriaById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
               var model = JsonConvert.DeserializeObject<List<CouponCriteria>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// The employee id fills the {employeeId} segment; the reply is read as a list of criteria.
        /// </summary>
        public async Task<List<CouponCriteria>> GetCouponCriteriaByEmpId(int employeeId)
        {
            try
            {
                
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/GetCouponCriteriaByEmpId/{employeeId}", Method.GET);
                req.AddUrlSegment("employeeId", employeeId);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
               var model = JsonConvert.DeserializeObject<List<CouponCriteria>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// POSTs the serialized criteria as the JSON body and parses the reply as a
        /// SingleCommandResponse.
        /// </summary>
        public async Task<SingleCommandResponse> AddCouponCriteria(CouponCriteria couponCriteria)
        {
            try
            {
             
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/AddCouponCriteria", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(couponCriteria), ParameterType.RequestBody);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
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
        /// Sends the serialized criteria with PUT to SaveCouponCriteria; the body handling matches
        /// AddCouponCriteria.
        /// </summary>
        public async Task<SingleCommandResponse> SaveCouponCriteria(CouponCriteria couponCriteria)
        {
            try
            {
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/SaveCouponCriteria", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(couponCriteria), ParameterType.RequestBody);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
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
        /// Like DeleteCoupon, the whole criteria object is sent as a JSON body on a DELETE request.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteCouponCriteria(CouponCriteria couponCriteria)
        {
            try
            {
               
                     var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/DeleteCouponCriteria", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(couponCriteria), ParameterType.RequestBody);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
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
        /// Unlike the other lookups, this returns a single CouponCriteria object rather than a
        /// list.
        /// </summary>
        public async Task<CouponCriteria> GetCouponCriteriaByMonthAndYear(string month, int year)
        {
            try
            {
                
                    // The year goes into the path, while the month is added below as a plain
                    // parameter, which RestSharp sends as a query value on a GET, giving a URL of
                    // the form ".../GetCouponCriteriaByMonthAndYear/{year}?month=...".
                    var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/GetCouponCriteriaByMonthAndYear/{year}", Method.GET);
                req.AddUrlSegment("year", year);
                req.AddParameter("month", month);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
                var model = JsonConvert.DeserializeObject<CouponCriteria>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Reads every Code record as a JSON array.
        /// </summary>
        public async Task<List<Code>> GetCodes()
        {
            try
            {
               
                     var req = new RestRequest(_restClient.GetPath("Users")+ "FoodCoupon/GetCodes", Method.GET);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
               var model = JsonConvert.DeserializeObject<List<Code>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        
        /// <summary>
        /// POSTs the filter model as the JSON body, while page, pageSize and userId travel in the
        /// query string, and returns one CouponViewModel for that page. There is no try/catch here,
        /// so any exception reaches the caller without being written to the console.
        /// </summary>
        public async Task<CouponViewModel> FoodCoupons( FiltersModel filters, int page,
            int pageSize, int userId)
        {
            var req = new RestRequest(_restClient.GetPath("users")+ "FoodCoupon/FoodCoupons", Method.POST);
            req.AddParameter("application/json", JsonConvert.SerializeObject(filters), ParameterType.RequestBody);
            // For example, page 2, pageSize 20 and userId 5 append "?page=2&pageSize=20&userId=5"
            // to the FoodCoupons URL.
            req.AddParameter("page", page, ParameterType.QueryString);
            req.AddParameter("pageSize", pageSize, ParameterType.QueryString);
            req.AddParameter("userId", userId, ParameterType.QueryString);
            var tsk = new TaskCompletionSource<IRestResponse>();
            var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
            var response = (RestResponse)await tsk.Task;
            var model = JsonConvert.DeserializeObject<CouponViewModel>(response.Content);
            
            return model;
        }
        

    }
}
