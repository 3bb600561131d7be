/*
 * Declares every employee call that EmployeesManager implements, so pages depend on this contract
 * and the container maps it to that class. Each part of a profile has Add, Save and Delete calls,
 * and the deletes take only the record id. Writes return SingleCommandResponse and reads return
 * models or view models.
 */
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalbeVex.Shared.Managers
{
    /// <summary>
    /// The employee calls the profile and team pages make.
    /// </summary>
    public interface IEmployeesManager
    {
        Task<List<BaseEmployee>> GetAllEmployees();
        Task<SingleCommandResponse> SaveEducation(EmployeesEducation education);
        Task<SingleCommandResponse> AddEducation(EmployeesEducation education);
        Task<SingleCommandResponse> SaveExperiences(EmployeesExperience experience);
        Task<SingleCommandResponse> AddExperiences(EmployeesExperience experience);
        Task<SingleCommandResponse> SavePassport(EmployeesPassport passport);
        Task<SingleCommandResponse> AddPassport(EmployeesPassport passport);
        Task<SingleCommandResponse> SaveAttributes(EmployeesAttributes attribute);
        Task<SingleCommandResponse> AddAttributes(EmployeesAttributes attribute);
        Task<SingleCommandResponse> SaveAddresses(EmployeesAddress address);
        Task<SingleCommandResponse> AddAddress(EmployeesAddress employeesAddress);
        Task<SingleCommandResponse> SaveContacts(EmployeesContact contactDetail);
        Task<SingleCommandResponse> AddContacts(EmployeesContact contactDetail);
        Task<SingleCommandResponse> SaveEmployees(BaseEmployee baseEmployee);
        Task<BaseEmployee> GetEmployeesById(int id);
        Task<SingleCommandResponse> DeleteAddress(int addressId);
        Task<SingleCommandResponse> DeleteContact(int contactId);
        Task<SingleCommandResponse> DeleteEducation(int educationId);
        Task<SingleCommandResponse> DeleteExperience(int experiencenId);
        Task<SingleCommandResponse> DeletePassport(int passportId);
        Task<SingleCommandResponse> DeleteAttribute(int attributeId);
        Task<SingleCommandResponse> AddVisa(EmployeesVisa visa);
        Task<SingleCommandResponse> SaveVisa(EmployeesVisa visa);
        Task<SingleCommandResponse> DeleteVisa(int visaId);
        /// <summary>
        /// Image holds the raw file content; the implementation passes the name, content type and
        /// id along with it unchanged.
        /// </summary>
        Task<SingleCommandResponse> UploadFiles(byte[] Image, string fileName, string contentType, int id);
        /// <summary>
        /// Needs both the manager's id and the employee's id.
        /// </summary>
        Task<EmployeesViewModel> GetEmployeesDetails(int managerId, int empId);
        Task<EmployeesViewModel> MyReportees(FiltersModel filters, int empid);
        /// <summary>
        /// isEdited is optional and defaults to false, so callers can leave it out; EmailDeletes
        /// has no such flag.
        /// </summary>
        Task EmailUpdates(int employeeId, List<ChangeLog> changeLog, string view, bool isEdited = false);
        Task EmailDeletes(int employeeId, List<ChangeLog> changeLog, string view);
    }
}
