/*
 * Fetches and saves code records through the gateway's Users service. Each method builds a
 * RestSharp request whose path is what GetPath("Users") returns followed by a Codes route. It
 * sends the request with the client's callback-style ExecuteAsync and turns that callback into an
 * awaitable result through a TaskCompletionSource. The response body is then parsed with
 * Newtonsoft.Json into the method's return type. The methods share only the injected client, so
 * calls need no set order, and every failure inside a method is written to the console and
 * rethrown.
 */
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Portal.Presentation.Users.Business.Clients;
using Portal.Shared.Core.Models;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public class CodesService : ICodesService
    {
        /// <summary>
        /// Injected gateway client used both for the path lookup and to execute each request; it is
        /// assigned once in the constructor.
        /// </summary>
        private IGatewayRestClient _restClient;
        public CodesService(IGatewayRestClient restClient)
        {
            _restClient = restClient;
        }
        public async Task<List<Code>> GetAll()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Codes/GetAll", Method.GET);
                // ExecuteAsync reports through a callback rather than a task, so the callback
                // completes this source and the await below resumes with that response.
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                // The cast expects the concrete RestResponse; any other implementation throws
                // InvalidCastException, which the catch logs and rethrows.
                var response = (RestResponse)await taskCompletion.Task;
                // A response without a successful status throws before the body is parsed. A body that
                // does not match the target type makes deserialization throw, and that exception
                // is rethrown below.
                if (!response.IsSuccessful)
                    throw new InvalidOperationException($"Gateway request failed with status {(int)response.StatusCode}.", response.ErrorException);
                var model = JsonConvert.DeserializeObject<List<Code>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                // Logs the full exception to standard output; the bare throw rethrows it with its
                // original stack trace.
                Console.WriteLine(e);
                throw;
            }
        }

        public async Task<List<Summary>> GetAllCategories()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Codes/GetAllCategories", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // Parses the body as a list of category summaries; empty content yields null
                // rather than an empty list.
                var model = JsonConvert.DeserializeObject<List<Summary>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        public async Task<List<Code>> GetByCategories(List<string> categories, bool activeOnly = true)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Codes/GetByCategories", Method.GET);
                // Each category becomes its own repeated parameter, which RestSharp puts in the
                // query string of a GET, e.g. ["A","B"] gives categories=A&categories=B; an empty
                // list adds none and a null list throws here.
                categories.ForEach(t => req.AddParameter("categories", t));
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Code>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        public async Task<List<Code>> GetByCategory(string name)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Codes/GetByCategory/{name}", Method.GET);
                // Replaces the {name} placeholder in the route with the given category name.
                req.AddUrlSegment("name", name);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Code>>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        public async Task<Code> GetById(Guid id)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("Users") + "Codes/GetById", Method.GET);
                // The Guid goes into the query string as id in its standard hyphenated text form.
                req.AddParameter("id", id, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Code>(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        public async Task<object> SaveCode(Code code, string userName)
        {
            try
            {
                var myjson = JsonConvert.SerializeObject(code);

                // The user name fills the {userName} route segment, while the code itself travels
                // as a JSON body through AddJsonBody.
                var req = new RestRequest(_restClient.GetPath("Users") + "Codes/Save/{userName}", Method.POST);
                req.AddUrlSegment("userName", userName);
                req.AddJsonBody(code);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // Deserializing to object leaves the shape open: a JSON object comes back as a
                // JObject, an array as a JArray, and a plain value as its primitive.
                var model = JsonConvert.DeserializeObject<object>(response.Content);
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
