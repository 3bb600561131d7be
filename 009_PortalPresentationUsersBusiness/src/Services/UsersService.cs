/*
 * Calls the gateway's Users endpoints. Each method builds a RestRequest from GetPath("users") plus
 * the action, adds query or JSON body parameters, and hands it to Execute. Execute turns the
 * client's callback into an awaitable Task and deserializes the response Content into the
 * requested type with Json.NET. Only the body is used.
 */
using Microsoft.AspNetCore.Identity;
using Newtonsoft.Json;
using Portal.Microservices.Accounts.Core.Models;
using Portal.Presentation.Users.Business.Clients;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    /// <summary>
    /// Wraps the gateway's "Users" endpoints: one request per member, the body parsed as JSON.
    /// </summary>
    public class UsersService : IUsersService
    {
        /// <summary>
        /// Set once in the constructor and shared by all requests.
        /// </summary>
        private IGatewayRestClient _restClient;
        public UsersService(IGatewayRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<IdentityResult> AddUserAsync(User user, string username)
        {
            // GetPath's result is joined to "Users/AddUser" with no separator added, so it must
            // supply any trailing slash.
            var req = new RestRequest(_restClient.GetPath("users") + "Users/AddUser", Method.POST);
            // The user travels as a JSON body, while username, the acting user, goes in the query
            // string.
            req.AddParameter("application/json", JsonConvert.SerializeObject(user), ParameterType.RequestBody);
            req.AddParameter("username", username, ParameterType.QueryString);
            return await Execute<IdentityResult>(req);
        }

        public async Task<IdentityResult> DeleteUserAsync(string userId, string username)
        {
            // DELETE sends both ids in the query string and has no body.
            var req = new RestRequest(_restClient.GetPath("users") + "Users/DeleteUser", Method.DELETE);
            req.AddParameter("userId", userId, ParameterType.QueryString);
            req.AddParameter("username", username, ParameterType.QueryString);
            return await Execute<IdentityResult>(req);
        }

        public async Task<User> GetByIdAsync(string userId)
        {
            var req = new RestRequest(_restClient.GetPath("users") + "Users/GetById", Method.GET);
            // On GET, RestSharp puts a parameter with no explicit type into the query string.
            req.AddParameter("userId", userId);
            return await Execute<User>(req);
        }

        public async Task<User> GetByNameAsync(string username)
        {
            var req = new RestRequest(_restClient.GetPath("users") + "Users/GetByName", Method.GET);
            req.AddParameter("username", username);
            return await Execute<User>(req);
        }

        public async Task<IdentityResult> UpdateUserAsync(User user, string username)
        {
            var req = new RestRequest(_restClient.GetPath("users") + "Users/UpdateUser", Method.PUT);
            req.AddParameter("application/json", JsonConvert.SerializeObject(user), ParameterType.RequestBody);
            req.AddParameter("username", username, ParameterType.QueryString);
            return await Execute<IdentityResult>(req);
        }

        public async Task<List<User>> GetByClaimAsync(IdentityUserClaim<int> claim)
        {
            var req = new RestRequest(_restClient.GetPath("users") + "Users/GetByClaim", Method.GET);
            // claim must not be null; its type and value are sent as two query parameters.
            req.AddParameter("claimType", claim.ClaimType);
            req.AddParameter("claimValue", claim.ClaimValue);
            return await Execute<List<User>>(req);
        }

        public async Task<List<User>> GetByLoginAsync(string loginProvider, string providerKey)
        {
            var req = new RestRequest(_restClient.GetPath("users") + "Users/GetByLogin", Method.GET);
            req.AddParameter("loginProvider", loginProvider);
            req.AddParameter("providerKey", providerKey);
            return await Execute<List<User>>(req);
        }

        public async Task<List<User>> GetByRoleAsync(string roleId)
        {
            var req = new RestRequest(_restClient.GetPath("users") + "Users/GetByRole", Method.GET);
            req.AddParameter("roleId", roleId);
            return await Execute<List<User>>(req);
        }

        public async Task<User> GetByEmailAsync(string email)
        {
            var req = new RestRequest(_restClient.GetPath("users") + "Users/GetByEmail", Method.GET);
            req.AddParameter("email", email);
            return await Execute<User>(req);
        }

        public async Task<string> GetAllClaimsForUser(string userId)
        {
            var req = new RestRequest(_restClient.GetPath("users") + "Users/GetAllClaimsForUser", Method.GET);
            req.AddParameter("userId", userId);
            // The body still goes through the JSON parser, so the server's string must arrive as a
            // quoted JSON string.
            return await Execute<string>(req);
        }

        private async Task<T> Execute<T>(RestRequest req)
        {
            try
            {
                // The TaskCompletionSource completes when ExecuteAsync's callback delivers the
                // response, letting the caller await a callback-based API.
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                return JsonConvert.DeserializeObject<T>(response.Content);
            }
            catch (Exception e)
            {
                // The exception is written to the console, and throw; rethrows it with its
                // original stack trace.
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
