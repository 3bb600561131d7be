/*
 * Forwards account, role, permission, claim, password and sign-in operations to a remote HTTP
 * service, using one method per endpoint. Every method builds a request whose URL is the client's
 * path for "users" followed by "Accounts/" and the endpoint name, then adds URL parameters, form
 * fields or a JSON body. It sends the request through the shared gateway client and awaits the
 * reply by way of a TaskCompletionSource. Most methods then turn the response text into the
 * declared return type: IdentityResult replies go through the shared resolver settings, and other
 * types use default Newtonsoft settings.
 */
using Microsoft.AspNetCore.Identity;
using Portal.Microservices.Accounts.Core.Models;
using Portal.Presentation.Users.Business.Clients;
using Portal.Shared.Core.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;
using Portal.Shared.Web.Serialization;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    /// <summary>
    /// Keeps no per-call state: the only instance field is the gateway client, and the serializer
    /// settings are static. Calls on one instance therefore share nothing except the client itself.
    /// </summary>
    public class AccountsService : IAccountsService
    {
        /// <summary>
        /// Set once by the constructor and only read afterwards. It supplies the base path through
        /// GetPath and carries out every request.
        /// </summary>
        private IGatewayRestClient _restClient;
        // IdentityResult's Succeeded and Errors have no public setters; this resolver fills them.
        private static readonly JsonSerializerSettings identityResultSettings = new JsonSerializerSettings { ContractResolver = new IdentityResultPropertyResolver() };

        public AccountsService(IGatewayRestClient restClient)
        {
            // The client is stored without a null check. A null client shows up at the first call
            // as a NullReferenceException, which that method's catch writes to the console and
            // rethrows.
            _restClient = restClient;
        }

        public async Task<IdentityResult> AddRoleToUser(User user, Role role)
        {
            // Anything thrown while building, sending or parsing is written to the console and
            // rethrown with a bare throw, which keeps the original stack trace. Callers still see
            // the failure; they never get a default value in its place.
            try
            {
                // The "users" path is joined to "Accounts/..." with no separator added here, so
                // whatever GetPath returns must already end with the separator the route needs.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/AddRoleToUser", Method.POST);
                // A request carries one body, so the user and the role go in it together.
                req.AddParameter("application/json", JsonConvert.SerializeObject(new { user, role }), ParameterType.RequestBody);
                // ExecuteAsync reports the response through a callback, and this source turns that
                // callback into a task that can be awaited. If the callback never runs, the await
                // below never completes.
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                // SetResult completes the awaited task with the response the callback receives. A
                // second SetResult on the same source would throw InvalidOperationException, so
                // the pattern relies on one callback per request.
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                // The cast needs the concrete response to be a RestResponse. Any other
                // IRestResponse implementation throws InvalidCastException, which the catch logs
                // and rethrows.
                var response = (RestResponse)await taskCompletion.Task;
                // Newtonsoft matches property names case-insensitively by default. A body such as
                // {"succeeded":false,"errors":[{"code":"C","description":"D"}]} therefore fills
                // Succeeded and Errors through the resolver settings.
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, identityResultSettings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<IdentityResult> AddRoleToUserById(string userId, string roleId)
        {
            try
            {
                // POST with no explicit body: the two GetOrPost parameters below are form-encoded
                // into the request body, as userId=...&roleId=..., rather than put on the URL.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/AddRoleToUserById", Method.POST);
                req.AddParameter("userId", userId);
                req.AddParameter("roleId", roleId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, identityResultSettings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<IdentityResult> AddUsers(User user)
        {
            try
            {
                // Unlike AddUserWithPassword, the user is serialized on its own with no wrapping
                // object, so the body's top-level properties are the User's properties.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/AddUsers", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(user), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, identityResultSettings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<IdentityResult> AddUserWithPassword(User user, string password)
        {
            try
            {
                // The keys of the anonymous object come from the variable names. The body is
                // {"user":{...},"password":"..."}, so renaming either parameter changes the JSON
                // key the server reads.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/AddUserWithPassword", Method.POST);
                // The password goes in the body with the user, never in the URL.
                req.AddParameter("application/json", JsonConvert.SerializeObject(new { user, password }), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, identityResultSettings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        #region Role

        public async Task<Role> GetRoleById(string id)
        {
            try
            {
                // For a GET, the GetOrPost parameter below goes into the query string as
                // ?id=<value>, URL-encoded by RestSharp.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetRoleById", Method.GET);
                req.AddParameter("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // Role is read with default settings; the IdentityResult resolver is not needed
                // here. A response body of "null" gives a null Role.
                var model = JsonConvert.DeserializeObject<Role>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<Role> GetRoleByName(string roleName)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetRoleByName", Method.GET);
                req.AddParameter("roleName", roleName);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Role>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<List<string>> GetRolesNamesByUserId(string id)
        {
            try
            {
                // The reply must be a JSON array of strings, such as ["Admin","User"]. A body of
                // "null" returns null rather than an empty list.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetRolesNamesByUserId", Method.GET);
                req.AddParameter("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<string>>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<List<User>> GetUsersByRoleId(string id)
        {
            try
            {
                // Same shape as GetUsersByRoleName, except that the role is identified by its id
                // and sent under the query name "id".
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetUsersByRoleId", Method.GET);
                req.AddParameter("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<User>>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<List<User>> GetUsersByRoleName(string name)
        {
            try
            {
                // The role name is sent under the query name "name", not "roleName" as in
                // GetRoleByName, so the two endpoints read different keys.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetUsersByRoleName", Method.GET);
                req.AddParameter("name", name);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<User>>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        #endregion Role

        #region Users

        public async Task<User> GetUserById(string id)
        {
            try
            {
                // Single-user lookup; the id goes on the query string, and the reply is read as
                // one User object.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetUserById", Method.GET);
                req.AddParameter("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<User>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<IdentityResult> SaveRole(Role role)
        {
            try
            {
                // Updates use PUT with the whole role as the JSON body; the result is read as an
                // IdentityResult through the shared resolver.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/SaveRole", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(role), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, identityResultSettings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<IdentityResult> SaveUsers(User user)
        {
            try
            {
                // PUT with the full user as the JSON body. The server gets the entire serialized
                // object, including every public property of User.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/SaveUsers", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(user), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, identityResultSettings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }
        #endregion Users

        #region Permission


        /// <summary>
        /// Permission replies use SingleCommandResponse from the shared response models instead of
        /// IdentityResult, so they are read with default settings.
        /// </summary>
        public async Task<SingleCommandResponse> AddPermission(Permission permission)
        {
            try
            {
                // POST with the permission serialized as the whole body.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/AddPermission", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(permission), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        #endregion Permission

        #region User Role

        public async Task<IdentityResult> AddRole(Role role)
        {
            try
            {
                // Same request shape as SaveRole, but POSTed to the add endpoint.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/AddRole", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(role), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, identityResultSettings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<SingleCommandResponse> AddRolePermission(RolePermission rolePermission)
        {
            try
            {
                // The role-permission link is serialized as a single object and posted as the
                // body.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/AddRolePermission", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(rolePermission), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<SingleCommandResponse> DeletePermission(Permission permission)
        {
            try
            {
                // DELETE with a JSON body: the permission to remove is identified by its
                // serialized content, not by a URL id.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/DeletePermission", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(permission), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<IdentityResult> DeleteRole(Role role)
        {
            try
            {
                // The role to delete travels in the body of a DELETE request rather than in the
                // URL.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/DeleteRole", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(role), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, identityResultSettings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<SingleCommandResponse> DeleteRolePermission(RolePermission rolePermission)
        {
            try
            {
                // DELETE carrying the serialized link object as its body; the reply is read as a
                // SingleCommandResponse.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/DeleteRolePermission", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(rolePermission), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<IdentityResult> DeleteRolesByUser(User user, string role)
        {
            try
            {
                // The user is serialized as the body, while the role name below is added as its
                // own named parameter instead of inside that JSON.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/DeleteRolesByUser", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(user), ParameterType.RequestBody);
                req.AddParameter("role", role);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, identityResultSettings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }

        }

        public async Task<IdentityResult> DeleteUsers(User user)
        {
            try
            {
                // DELETE whose body holds the full serialized user.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/DeleteUsers", Method.DELETE);
                req.AddParameter("application/json", JsonConvert.SerializeObject(user), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, identityResultSettings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<List<Permission>> GetAllPermissions()
        {
            try
            {
                // No parameters: the request URL is just the path plus the endpoint name.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetAllPermissions", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Permission>>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<List<RolePermission>> GetAllRolePermission()
        {
            try
            {
                // Returns every role-permission link as one JSON array, read into a list of
                // RolePermission.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetAllRolePermission", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<RolePermission>>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<Permission> GetPermissionById(int id)
        {
            try
            {
                // {id} is a placeholder that AddUrlSegment fills. For id 7 the path ends in
                // "Accounts/GetPermissionById/7", so the id travels in the path, not the query
                // string.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetPermissionById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<Permission>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<RolePermission> GetRolePermissionById(int id)
        {
            try
            {
                // The id is placed into the {id} segment, for example
                // ".../GetRolePermissionById/12".
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetRolePermissionById/{id}", Method.GET);
                req.AddUrlSegment("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<RolePermission>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<List<Claim>> GetUserClaimsByUserId(string id)
        {
            try
            {

                // Claim is not read with JsonConvert; the loop below builds each claim from its
                // type and value only.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetUserClaimsByUserId", Method.GET);
                req.AddParameter("id", id);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // The body must be a JSON array of objects, and any element that is not an object
                // fails the JObject cast. "Type" and "Value" are looked up ignoring case, so
                // [{"type":"role","value":"admin"}] becomes one Claim("role","admin"). A missing
                // key casts to a null string, and the Claim constructor throws
                // ArgumentNullException for a null type or value. Other claim fields, such as the
                // issuer, are dropped.
                var model = JArray.Parse(response.Content).Select(c => new Claim((string)((JObject)c).GetValue("Type", StringComparison.OrdinalIgnoreCase), (string)((JObject)c).GetValue("Value", StringComparison.OrdinalIgnoreCase))).ToList();
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        #region Permission
        public async Task<SingleCommandResponse> SavePermission(Permission permission)
        {
            try
            {
                // PUT with the permission as the JSON body; the reply is read as a
                // SingleCommandResponse.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/SavePermission", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(permission), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }
        #endregion


        #region User RolePermission

        public async Task<SingleCommandResponse> SaveRolePermission(RolePermission rolePermission)
        {
            try
            {
                // PUT with the link object as the JSON body.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/SaveRolePermission", Method.PUT);
                req.AddParameter("application/json", JsonConvert.SerializeObject(rolePermission), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SingleCommandResponse>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }
        #endregion
        #endregion

        #region SignIn

        public async Task<SignInResult> GetUserSignInWithPassword(User user, string password)
        {
            try
            {
                // A GET sends no body, so the user and the password are posted together.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetUserSignInWithPassword", Method.POST);
                // The body is {"user":{...},"password":"..."}, with keys taken from the variable
                // names.
                req.AddParameter("application/json", JsonConvert.SerializeObject(new { user, password }), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // SignInResult is read with default settings, without the IdentityResult resolver.
                var model = JsonConvert.DeserializeObject<SignInResult>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<SignInResult> GetUserSignInWithUserIdPassword(string userName, string password)
        {
            try
            {
                // Posted, so the credentials travel in the form body rather than the URL.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetUserSignInWithUserIdPassword", Method.POST);
                // Sent under the form key "userName", whatever the endpoint name suggests, so the
                // server must read that key.
                req.AddParameter("userName", userName);
                req.AddParameter("password", password);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SignInResult>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        /// <summary>
        /// Returns a plain bool instead of a SignInResult, parsed from the raw response text.
        /// </summary>
        public async Task<bool> CheckUserWithUserIdPassword(string userName, string password)
        {
            try
            {
                // Posted, so the credentials travel in the form body rather than the URL.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/CheckUserWithUserIdPassword", Method.POST);
                req.AddParameter("userName", userName);
                req.AddParameter("password", password);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // bool.Parse accepts "true" or "false" in any letter case, with surrounding
                // whitespace. A quoted JSON string such as "\"true\"", an empty body or any other
                // text throws FormatException, and a null content throws ArgumentNullException.
                var model = bool.Parse(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        /// <summary>
        /// Because the method is async void, callers cannot await it or observe when the request
        /// ends. An exception rethrown from its catch is raised on the synchronization context
        /// instead of being returned to the caller.
        /// </summary>
        public async void UserSignOut()
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/UserSignOut", Method.GET);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                // The response is awaited only so that the method ends after the reply arrives;
                // its status and content are not inspected.
                var response = (RestResponse)await taskCompletion.Task;

            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        /// <summary>
        /// Same body shape as AddUserWithPassword, but the reply is read as a SignInResult rather
        /// than an IdentityResult.
        /// </summary>
        public async Task<SignInResult> AddPassword(User user, string password)
        {
            try
            {
                // A GET sends no body, so the user and the password are posted together.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/AddPassword", Method.POST);
                req.AddParameter("application/json", JsonConvert.SerializeObject(new { user, password }), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<SignInResult>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }
        #endregion

        #region Special methods

        public async Task<List<Permission>> GetPermissionsByRoleId(int roleId)
        {
            try
            {
                // The int role id fills the {roleId} segment, for example
                // ".../GetPermissionsByRoleId/3".
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetPermissionsByRoleId/{roleId}", Method.GET);
                req.AddUrlSegment("roleId", roleId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Permission>>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<List<Role>> GetRolesByUserId(string userId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetRolesByUserId", Method.GET);
                // Unlike the role lookups above, which send "id", this endpoint takes the query
                // key "userId".
                req.AddParameter("userId", userId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Role>>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<List<Permission>> GetPermissionsByUserId(string userId)
        {
            try
            {
                // Query key "userId". The reply is a JSON array read into a list of Permission,
                // and a body of "null" gives null.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetPermissionsByUserId", Method.GET);
                req.AddParameter("userId", userId);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Permission>>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<List<Permission>> GetPermissionsByUser(User user)
        {
            try
            {
                // A GET sends no body, so the user is posted.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GetPermissionsByUser", Method.POST);
                // The whole serialized user is the body, so the server can use any of its
                // properties to find the permissions.
                req.AddParameter("application/json", JsonConvert.SerializeObject(user), ParameterType.RequestBody);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = JsonConvert.DeserializeObject<List<Permission>>(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }
        #endregion

        public async Task<IdentityResult> ResetPassword(string userId, string code, string newPassword)
        {

            try
            {
                // Posted, so the reset code and the new password travel in the form body rather
                // than the URL.
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/ResetPassword", Method.POST);
                // The three values are form-encoded into the POST body under the keys userId, code
                // and newPassword.
                req.AddParameter("userId", userId);
                req.AddParameter("code", code);
                req.AddParameter("newPassword", newPassword);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // Read through the shared resolver settings, so Succeeded and Errors report
                // whether the reset was accepted.
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, identityResultSettings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<string> GeneratePasswordResetToken(string emailId)
        {

            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/GeneratePasswordResetToken", Method.GET);
                // The emailId argument is sent under the query key "userId", forced onto the query
                // string by ParameterType.QueryString.
                req.AddParameter("userId", emailId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // The body is returned as it stands, with no JSON decoding. Any quotes the server
                // puts around the token stay part of the returned string.
                string model = response.Content.ToString();
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<bool> UserEmailExists(string emailId)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/UserEmailExists", Method.GET);
                // Sent under the query key "emailId". The reply text must be a bare true or false
                // for the parse below.
                req.AddParameter("emailId", emailId, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                var model = bool.Parse(response.Content);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        public async Task<IdentityResult> DeleteUserClaims(string userId, string claimType, string claimValue)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Accounts/DeleteUserClaims", Method.DELETE);
                // The three values are sent as GetOrPost parameters; how RestSharp places them
                // depends on the DELETE method.
                req.AddParameter("userId", userId, ParameterType.GetOrPost);
                req.AddParameter("claimType", claimType, ParameterType.GetOrPost);
                req.AddParameter("claimValue", claimValue, ParameterType.GetOrPost);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                var response = (RestResponse)await taskCompletion.Task;
                // A fresh settings object with the same resolver as the static
                // identityResultSettings, so this method reads IdentityResult the same way as the
                // others.
                var settings = new JsonSerializerSettings { ContractResolver = new IdentityResultPropertyResolver() };
                var model = JsonConvert.DeserializeObject<IdentityResult>(response.Content, settings);
                return model;
            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }
    }
}
