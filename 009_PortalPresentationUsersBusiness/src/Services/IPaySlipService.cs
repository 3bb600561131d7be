/*
 * Builds one pay slip as an in-memory stream from an id, month and year, and lists an employee's
 * slips.
 */
using Portal.Microservices.Finance.Core.Models;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;

namespace Portal.Presentation.Users.Business.Services
{
    public interface IPaySlipService
    {
        Task<MemoryStream> CreatePaySlip(int id, int month, int year);
        Task<List<PaySlip>> GetPaySlipByEmployeeId(int employeeId);
    }

}
