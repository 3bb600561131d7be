/*
 * Requests pay slip data from the users gateway. One method fetches a generated pay slip document
 * and returns it as a readable stream; the other lists an employee's pay slip records. Both bridge
 * the client's callback-style ExecuteAsync to a task, deserialize the JSON reply with
 * Newtonsoft.Json, and log any exception to the console before rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Portal.Microservices.Finance.Core.Models;
using Portal.Presentation.Users.Business.Clients;
using RestSharp;

namespace Portal.Presentation.Users.Business.Services
{
    public class PaySlipService : IPaySlipService
    {
        private readonly IGatewayRestClient _restClient;
        
        public PaySlipService(IGatewayRestClient restClient)
        {
            _restClient = restClient;
        }
        
        public async Task<MemoryStream> CreatePaySlip(int id, int month, int year)
        {
            try
            {
               
                    // The three placeholders are filled below by name, so id 3 becomes
                    // ".../CreatePaySlip/3/{month}/{year}", with month and year substituted the
                    // same way.
                    var req = new RestRequest(_restClient.GetPath("Users")+ "PaySlip/CreatePaySlip/{id}/{month}/{year}", Method.GET);
                req.AddUrlSegment("id", id);
                req.AddUrlSegment("month", month);
                req.AddUrlSegment("year", year);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
                // Newtonsoft reads a JSON base64 string into byte[], so the document bytes are
                // expected in that encoding.
                var model = JsonConvert.DeserializeObject<byte[]>(response.Content);
                var memoryStream = new MemoryStream();
                memoryStream.Write(model, 0,model.Length);
                // Write leaves the position at the end of the stream, so it is rewound; otherwise
                // a reader would see no bytes.
                memoryStream.Position = 0;
                return memoryStream;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        
        public async Task<List<PaySlip>> GetPaySlipByEmployeeId(int employeeId)
        {
            try
            {
                
                    // The placeholder is named empid, so the AddUrlSegment call below must use
                    // that name rather than the parameter name employeeId.
                    var req = new RestRequest(_restClient.GetPath("Users")+ "PaySlip/GetPaySlipByEmployeeId/{empid}", Method.GET);
                req.AddUrlSegment("empid", employeeId);
                var tsk = new TaskCompletionSource<IRestResponse>();
                var handle = _restClient.ExecuteAsync(req, (r) => tsk.SetResult (r));
                var response = (RestResponse)await tsk.Task;
                var model = JsonConvert.DeserializeObject<List<PaySlip>>(response.Content);
                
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
