/*
 * Gives the pages one injected entry point for employee records: list and single lookups, add,
 * save and delete calls for each part of a profile, file upload, the manager and reportee views,
 * and change e-mails. Each method awaits the matching employees-service call and returns its
 * result as it is, so errors and responses reach the page exactly as the service produces them.
 * The only state is the service passed to the constructor, which is the ServiceLocator singleton.
 */
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Presentation.Users.Business.Services;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalbeVex.Shared.Managers
{
    /// <summary>
    /// Forwards every call to the employees service without changing arguments or results.
    /// </summary>
    public class EmployeesManager : IEmployeesManager
    {
        /// <summary>
        /// Set once in the constructor and never replaced; every call goes through it.
        /// </summary>
        private readonly IEmployeesService _employeesService;

        /// <summary>
        /// The container passes in the shared IEmployeesService singleton here.
        /// </summary>
        public EmployeesManager(IEmployeesService employeesService)
        {
            _employeesService = employeesService;
        }

        public async Task<List<BaseEmployee>> GetAllEmployees()
        {
            return await _employeesService.GetAllEmployees();
        }

        /// <summary>
        /// Save and Add pairs take the same model type but forward to different service calls;
        /// nothing here tells them apart, so the method a page picks decides which service
        /// operation runs.
        /// </summary>
        public async Task<SingleCommandResponse> SaveEducation(EmployeesEducation education)
        {
            return await _employeesService.SaveEducation(education);
        }

        public async Task<SingleCommandResponse> AddEducation(EmployeesEducation education)
        {
            return await _employeesService.AddEducation(education);
        }

        public async Task<SingleCommandResponse> SaveExperiences(EmployeesExperience experience)
        {
            return await _employeesService.SaveExperiences(experience);
        }

        public async Task<SingleCommandResponse> AddExperiences(EmployeesExperience experience)
        {
            return await _employeesService.AddExperiences(experience);
        }

        public async Task<SingleCommandResponse> SavePassport(EmployeesPassport passport)
        {
            return await _employeesService.SavePassport(passport);
        }

        public async Task<SingleCommandResponse> AddPassport(EmployeesPassport passport)
        {
            return await _employeesService.AddPassport(passport);
        }

        public async Task<SingleCommandResponse> SaveAttributes(EmployeesAttributes attribute)
        {
            return await _employeesService.SaveAttributes(attribute);
        }

        public async Task<SingleCommandResponse> AddAttributes(EmployeesAttributes attribute)
        {
            return await _employeesService.AddAttributes(attribute);
        }

        public async Task<SingleCommandResponse> SaveAddresses(EmployeesAddress address)
        {
            return await _employeesService.SaveAddresses(address);
        }

        public async Task<SingleCommandResponse> AddAddress(EmployeesAddress employeesAddress)
        {
            return await _employeesService.AddAddress(employeesAddress);
        }

        public async Task<SingleCommandResponse> SaveContacts(EmployeesContact contactDetail)
        {
            return await _employeesService.SaveContacts(contactDetail);
        }

        public async Task<SingleCommandResponse> AddContacts(EmployeesContact contactDetail)
        {
            return await _employeesService.AddContacts(contactDetail);
        }

        public async Task<SingleCommandResponse> SaveEmployees(BaseEmployee baseEmployee)
        {
            return await _employeesService.SaveEmployees(baseEmployee);
        }

        public async Task<BaseEmployee> GetEmployeesById(int id)
        {
            return await _employeesService.GetEmployeesById(id);
        }

        /// <summary>
        /// Deletes take only the record id and return the service's SingleCommandResponse with no
        /// check of their own.
        /// </summary>
        public async Task<SingleCommandResponse> DeleteAddress(int addressId)
        {
            return await _employeesService.DeleteAddress(addressId);
        }

        public async Task<SingleCommandResponse> DeleteContact(int contactId)
        {
            return await _employeesService.DeleteContact(contactId);
        }

        public async Task<SingleCommandResponse> DeleteEducation(int educationId)
        {
            return await _employeesService.DeleteEducation(educationId);
        }

        public async Task<SingleCommandResponse> DeleteExperience(int experiencenId)
        {
            return await _employeesService.DeleteExperience(experiencenId);
        }

        public async Task<SingleCommandResponse> DeletePassport(int passportId)
        {
            return await _employeesService.DeletePassport(passportId);
        }

        public async Task<SingleCommandResponse> DeleteAttribute(int attributeId)
        {
            return await _employeesService.DeleteAttribute(attributeId);
        }

        public async Task<SingleCommandResponse> AddVisa(EmployeesVisa visa)
        {
            return await _employeesService.AddVisa(visa);
        }

        public async Task<SingleCommandResponse> SaveVisa(EmployeesVisa visa)
        {
            return await _employeesService.SaveVisa(visa);
        }

        public async Task<SingleCommandResponse> DeleteVisa(int visaId)
        {
            return await _employeesService.DeleteVisa(visaId);
        }

        /// <summary>
        /// The byte array, file name, content type and id are passed on untouched, so a null or
        /// empty array reaches the service exactly as given.
        /// </summary>
        public async Task<SingleCommandResponse> UploadFiles(byte[] Image, string fileName, string contentType, int id)
        {
            return await _employeesService.UploadFiles(Image, fileName, contentType, id);
        }

        /// <summary>
        /// Needs both a manager id and an employee id; the view model comes back from the service
        /// as is.
        /// </summary>
        public async Task<EmployeesViewModel> GetEmployeesDetails(int managerId, int empId)
        {
            return await _employeesService.GetEmployeesDetails(managerId, empId);
        }

        /// <summary>
        /// The filters and the employee id go to the service together, so any filtering happens
        /// there.
        /// </summary>
        public async Task<EmployeesViewModel> MyReportees(FiltersModel filters, int empid)
        {
            return await _employeesService.MyReportees(filters, empid);
        }

        /// <summary>
        /// Completes only when the service call completes; isEdited is false when a caller leaves
        /// it out.
        /// </summary>
        public async Task EmailUpdates(int employeeId, List<ChangeLog> changeLog, string view, bool isEdited = false)
        {
            await _employeesService.EmailUpdates(employeeId, changeLog, view, isEdited);
        }

        /// <summary>
        /// The change log has the type that IChangeLogHelper.GetChanges returns, so its result can
        /// be passed in directly; unlike EmailUpdates there is no isEdited flag.
        /// </summary>
        public async Task EmailDeletes(int employeeId, List<ChangeLog> changeLog, string view)
        {
            await _employeesService.EmailDeletes(employeeId, changeLog, view);
        }
    }
}
