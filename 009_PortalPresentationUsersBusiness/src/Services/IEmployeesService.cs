/*
 * Async contract for employee records and their parts (addresses, contacts, education, experience,
 * passports, visas, attributes, bank details, assets, projects, media and codes), plus view models
 * built per employee. Most parts are read as lists by int id, changed through Add or Save with the
 * whole object, and removed by an int id. Change logs can be mailed through EmailUpdates and
 * EmailDeletes.
 */
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public interface IEmployeesService
    {
        /// <summary>
        /// Values are typed as object under string keys, so callers must cast each one.
        /// </summary>
        Task<Dictionary<string, object>> GetUserData(int id);
        Task<List<BaseEmployee>> GetAllEmployees();
        Task<ViewModel> GetEmployeesOrganizationsByEmployeeId(int employeeId);
        Task<List<EmployeesNominee>> GetNomineeById(int id);
        Task<List<EmployeesEducation>> GetEducationById(int id);
        Task<List<EmployeesExperience>> GetExperiencesById(int id);
        Task<List<EmployeesPassport>> GetPassportById(int id);
        Task<SingleCommandResponse> SaveEducation(EmployeesEducation education);
        Task<SingleCommandResponse> AddEducation(EmployeesEducation education);
        Task<SingleCommandResponse> SaveExperiences(EmployeesExperience experience);
        Task<SingleCommandResponse> AddExperiences(EmployeesExperience experience);
        Task<SingleCommandResponse> SaveNominee(EmployeesNominee nominee);
        Task<SingleCommandResponse> SavePassport(EmployeesPassport passport);
        Task<SingleCommandResponse> AddPassport(EmployeesPassport passport);
        Task<SingleCommandResponse> SaveAsset(EmployeesAsset asset);
        Task<SingleCommandResponse> SaveAttributes(EmployeesAttributes attribute);
        Task<SingleCommandResponse> AddAttributes(EmployeesAttributes attribute);
        Task<SingleCommandResponse> SaveBank(EmployeesBank bankDetail);
        Task<SingleCommandResponse> SaveProjectAssignation(ProjectAssignation projectAssignation);
        Task<SingleCommandResponse> SaveAddresses(EmployeesAddress address);
        Task<SingleCommandResponse> AddAddress(EmployeesAddress employeesAddress);
        Task<SingleCommandResponse> SaveContacts(EmployeesContact contactDetail);
        Task<SingleCommandResponse> AddContacts(EmployeesContact contactDetail);
        Task<SingleCommandResponse> SaveEmployees(BaseEmployee baseEmployee);
        Task<SingleCommandResponse> SaveOrganization(EmployeesOrganization organization);
        Task<List<EmployeesAddress>> GetAddressesById(int id);
        Task<List<EmployeesAsset>> GetAssetById(int id);
        Task<List<EmployeesAttributes>> GetAttributesById(int id);
        Task<List<EmployeesBank>> GetBankById(int id);
        Task<List<EmployeesContact>> GetContactsById(int id);
        /// <summary>
        /// Unlike the other Get...ById readers, this and GetOrganizationById return a single object
        /// rather than a list.
        /// </summary>
        Task<BaseEmployee> GetEmployeesById(int id);
        Task<EmployeesOrganization> GetOrganizationById(int id);
        /// <summary>
        /// Omitting active passes true.
        /// </summary>
        Task<List<ProjectAssignation>> GetProjectAssignationById(int id, bool active = true);
        /// <summary>
        /// Each ...ByEmployeeId reader returns a ViewModel for the given employee rather than raw
        /// records.
        /// </summary>
        Task<ViewModel> GetEmployeesAddressByEmployeeId(int employeeId);
        Task<ViewModel> GetEmployeesContactByEmployeeId(int employeeId);
        Task<ViewModel> GetEmployeesAddressContactByEmployeeId(int employeeId);
        Task<ViewModel> GetEmployeesEducationByEmployeeId(int employeeId);
        Task<ViewModel> GetEmployeesExperienceByEmployeeId(int employeeId);
        Task<ViewModel> GetEmployeesEducationExperienceByEmployeeId(int employeeId);
        Task<ViewModel> GetEmployeesPassportByEmployeeId(int employeeId);
        Task<ViewModel> GetEmployeesAttributesByEmployeeId(int employeeId);
        Task<ViewModel> GetEmployeesBankByEmployeeId(int employeeId);
        Task<ViewModel> GetEmployeesAssetByEmployeeId(int employeeId);
        Task<ViewModel> GetEmployeesProjectsByEmployeeId(int employeeId);
        Task<ViewModel> GetEmployeesIdentityPassportByEmployeeId(int employeeId);
        /// <summary>
        /// Returns a Guid, not an int id.
        /// </summary>
        Task<System.Guid> GetWorkingLocationByEmployeeId(int employeeId);
        Task<List<Code>> GetCodes();
        Task<SingleCommandResponse> DeleteAddress(int addressId);
        Task<SingleCommandResponse> DeleteContact(int contactId);
        Task<SingleCommandResponse> DeleteEducation(int educationId);
        Task<SingleCommandResponse> DeleteExperience(int experiencenId);
        Task<SingleCommandResponse> DeletePassport(int passportId);
        Task<SingleCommandResponse> DeleteAttribute(int attributeId);
        Task<List<EmployeesVisa>> GetVisaById(int id);
        Task<SingleCommandResponse> AddVisa(EmployeesVisa visa);
        Task<SingleCommandResponse> SaveVisa(EmployeesVisa visa);
        Task<SingleCommandResponse> DeleteVisa(int visaId);
        /// <summary>
        /// Returns a plain object rather than a SingleCommandResponse, and takes a user name
        /// alongside the code.
        /// </summary>
        Task<object> SaveCode(Code code, string userName);
        Task<List<Summary>> GetAllCategories();
        Task<List<Code>> GetByCategory(string name);
        Task<List<EmployeesMedia>> GetAllMedia();
        /// <summary>
        /// Takes the file as a byte array with its name and content type, plus an int id.
        /// </summary>
        Task<SingleCommandResponse> UploadFiles(byte[] Image, string fileName, string contentType, int id);
        Task<List<EmployeesMedia>> GetMediaById(int id);
        Task<SingleCommandResponse> SaveMedia(EmployeesMedia employeesMedia);
        Task<SingleCommandResponse> AddMedia(EmployeesMedia employeesMedia);
        Task<SingleCommandResponse> DeleteMedia(int mediaId);
        /// <summary>
        /// Takes both a manager id and an employee id.
        /// </summary>
        Task<EmployeesViewModel> GetEmployeesDetails(int managerId, int empId);
        /// <summary>
        /// MyTeam and MyReportees share the same filters-plus-employee-id inputs and the same
        /// result type.
        /// </summary>
        Task<EmployeesViewModel> MyTeam(FiltersModel filters, int empid);
        Task<EmployeesViewModel> MyReportees(FiltersModel filters, int empid);
        /// <summary>
        /// Takes no employee id at all.
        /// </summary>
        Task<MediaViewModel> ProfileImage();
        /// <summary>
        /// Sends change logs for the named view; omitting isEdited passes false.
        /// </summary>
        Task EmailUpdates(int employeeId, List<ChangeLog> changeLog, string view, bool isEdited = false);
        /// <summary>
        /// Takes the same inputs as EmailUpdates, without the isEdited flag.
        /// </summary>
        Task EmailDeletes(int employeeId, List<ChangeLog> changeLog, string view);
        /// <summary>
        /// Returns the home view model for one employee id.
        /// </summary>
        Task<HomeViewModel> Index(int empId);
    }
}
