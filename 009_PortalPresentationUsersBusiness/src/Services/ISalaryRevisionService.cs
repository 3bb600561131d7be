/*
 * Declares asynchronous salary-revision operations: listing an employee's revisions, building a
 * filtered view model of them, and producing one revision's review letter as an in-memory stream.
 */
using Portal.Microservices.Finance.Core.Models;
using Portal.Gateways.Users.Core.Models;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public interface ISalaryRevisionService
    {
        Task<MemoryStream> CreateReviewLetter(int id, int salRevisionId);
        Task<List<SalaryRevisions>> GetSalaryRevisionsByEmployeeId(int empid);
        Task<SalaryRevisionViewModel> GetRevisionsById(FiltersModel filters, int empid);
    }
}
