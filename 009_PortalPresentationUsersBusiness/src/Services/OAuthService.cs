/*
 * Asks the users service, through the gateway REST client, whether directory credentials are valid
 * and fetches a user's details, turning RestSharp's callback-style execution into awaitable tasks.
 * Both methods append an OAuth route to the "users" path, wait on a TaskCompletionSource that the
 * callback completes, then parse the raw body. Errors are logged to the console and rethrown.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Portal.Microservices.Accounts.Core.Models;
using Portal.Presentation.Users.Business.Clients;
using RestSharp;

namespace Portal.Presentation.Users.Business.Services
{
    public class OAuthService : IOAuthService
    {
        private IGatewayRestClient _restClient;

        public OAuthService(IGatewayRestClient restClient)
        {
            _restClient = restClient;
        }

        
        public async Task<bool> LDAPAuthentication(string domain, string userName, string password)
        {
            try
            {
                // Posted, so the domain password travels in the form body rather than the URL.
                var req = new RestRequest(_restClient.GetPath("users")+ "OAuth/LDAPAuthentication", Method.POST);
                req.AddParameter("domain", domain);
                req.AddParameter("userName", userName);
                req.AddParameter("password", password);
                // The callback sets the result, so the await below resumes only once the gateway
                // has answered.
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                // The cast throws InvalidCastException if the client hands back another
                // IRestResponse type.
                var response = (RestResponse)await tsk.Task;
                // Anything but "true" or "false" (case-insensitive), such as an empty or error
                // body, makes bool.Parse throw FormatException, which is logged and rethrown.
                var model = bool.Parse(response.Content);
                return model;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        
         public async Task<User> GetUserDetails(string domain, string userName)
         {           
            try
                {               
                    // As a GET, domain and userName are sent in the query string.
                    var req = new RestRequest(_restClient.GetPath("users")+ "OAuth/GetUserDetails", Method.GET);
                    req.AddParameter("domain", domain);
                    req.AddParameter("userName", userName);
                    var tsk = new TaskCompletionSource<IRestResponse>();
                    var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                    var response = (RestResponse)await tsk.Task;
                    var model = JsonConvert.DeserializeObject<User>(response.Content);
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
