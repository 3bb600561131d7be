/*
 * Asks the gateway's users service to send an e-mail. It passes the recipient, subject, body and
 * cc as GET query parameters and awaits the response through a callback wrapped in a
 * TaskCompletionSource.
 */
using Microsoft.AspNetCore.Http;
using Portal.Presentation.Users.Business.Clients;
using Portal.Presentation.Users.Business.Managers;
using RestSharp;
using System;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public class EmailService : IEmailService
    {
        private readonly IGatewayRestClient _restClient;

        public EmailService(IGatewayRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task sendMailAsync(string ToAddr, string subject, string body, string cc)
        {
            try
            {
                var req = new RestRequest(_restClient.GetPath("users") + "Email/sendMailAsync", Method.GET);
                // All four values, including the message body, travel in the URL query string
                // rather than in a request body.
                req.AddParameter("ToAddr", ToAddr, ParameterType.QueryString);
                req.AddParameter("subject", subject, ParameterType.QueryString);
                req.AddParameter("body", body, ParameterType.QueryString);
                req.AddParameter("cc", cc, ParameterType.QueryString);
                var taskCompletion = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, r => taskCompletion.SetResult(r));
                // The response is awaited so the call completes in order. Its content is not
                // inspected; a failed request or non-success status raises an exception.
                var response = (RestResponse)await taskCompletion.Task;
                if (!response.IsSuccessful)
                {
                    // StatusCode concatenates as its enum name, e.g. "NotFound", while a transport
                    // failure with no status shows 0; the inner exception carries any transport
                    // error.
                    throw new Exception("E-mail request failed with status " + response.StatusCode, response.ErrorException);
                }
            }
            catch (Exception e)
            {
                // Logs the exception, then rethrows it with the original stack so callers still
                // see the failure.
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
