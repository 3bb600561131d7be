/*
 * Declares the register calls that pages make, grouped by kind of request. Leave, comp-off and
 * shift swap each have reads, add and save calls, a validation that returns a ModelStateResponse,
 * an approval that takes a bool and the acting employee's id, and an e-mail trigger. Timesheets
 * add date lookups and apply and approve steps, and the list screens take a FiltersModel with a
 * page and a page size.
 */
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Presentation.Users.Business.Models;
using Portal.Presentation.Users.Business.Services;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace ZalbeVex.Shared.Managers
{
    /// <summary>
    /// The register calls the pages make: attendance, shifts and swaps, timesheets, leave and comp-off.
    /// </summary>
    public interface IRegisterManager
    {
        Task<List<AttendanceExtension>> GetAttendanceById(int employeeId);
        Task<List<CompOff>> GetAllCompOff();
        Task<List<CompOff>> GetCompOffById(int employeeId);
        Task<SingleCommandResponse> AddCompOff(CompOff adjustment);
        Task<SingleCommandResponse> SaveCompOff(CompOff compOff);
        Task<DashBoardViewModel> LeaveManagement(String holidayType, string currentLocation, int userId);
        Task<List<Leaves>> GetAllLeave();
        Task<List<Leaves>> GetLeaveById(int employeeId);
        Task<SingleCommandResponse> AddLeave(Leaves leave);
        Task<SingleCommandResponse> SaveLeave(Leaves leave);
        Task<List<Shift>> GetShiftById(int employeeId);
        Task<List<ShiftSwap>> GetAllShiftSwap();
        Task<List<ShiftSwap>> GetShiftSwapById(int employeeId);
        Task<SingleCommandResponse> AddShiftSwap(ShiftSwap shiftSwap);
        Task<SingleCommandResponse> SaveShiftSwap(ShiftSwap shiftSwap);
        /// <summary>
        /// The float result allows fractional counts; the location, isLOP and the duration Guid are
        /// inputs along with the date range.
        /// </summary>
        Task<float> GetLeaveCount(int id, DateTime fromdate, DateTime todate,string currentLocation, bool isLOP, Guid duration);
        Task<ModelStateResponse> ValidateComp(CompOff comp);
        /// <summary>
        /// Unlike ValidateComp and ValidateShiftSwap, this also takes the current location.
        /// </summary>
        Task<ModelStateResponse> ValidateLeave(Leaves leave, string currentLocation);
        Task<ModelStateResponse> ValidateShiftSwap(ShiftSwap shift);
        Task<List<DateTime>> GetShiftAndSwapDates(int employeeId);
        Task<ShiftViewModel> ShiftSwap(FiltersModel filters, int page, int pageSize, int empId);
        /// <summary>
        /// leaveType is a nullable Guid, and Iscarryforward defaults to false.
        /// </summary>
        Task<LeaveViewModel> DashboardDetails(FiltersModel filter, int pageNumber, int pageSize, int empId, Guid? leaveType, bool Iscarryforward = false);
        Task<DashBoardViewModel> Adjustments(FiltersModel filter, int empId, int page, int pageSize);
        Task<LeaveViewModel> LeaveSummary(FiltersModel filters, int empId, int page, int pageSize, string currentLocation);
        /// <summary>
        /// All three trigger methods take the same flags, each defaulting to false, and the CC
        /// addresses arrive as one string.
        /// </summary>
        Task LeaveEmailTrigger(Leaves leave, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false);
        Task CompEmailTrigger(CompOff comp, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false);
        Task ShiftSwapEmailTrigger(ShiftSwap shiftswap, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false);
        Task<LeaveViewModel> LeaveRequest(FiltersModel filters, int page, int pageSize, int empId);
        Task<LeaveViewModel> CompOffRequest(FiltersModel filters, int page, int pageSize, int empId);
        Task<ShiftViewModel> ShiftSwapRequest(FiltersModel filters, int page, int pageSize, int empId);
        /// <summary>
        /// The approval bool is passed with the request and the id of the employee who acts.
        /// </summary>
        Task<ModelStateResponse> ApproveLeave(Leaves leave,bool approval, int empId);
        Task<ModelStateResponse> ApproveCompOff(CompOff compoff, bool approval, int empId);
        Task<ModelStateResponse> ApproveShiftSwap(ShiftSwap shiftswap, bool approval, int empId);
        Task<TimeSheetViewModel> TimeSheet(FiltersModel filters, int page, int pageSize, int empId);
        Task<List<TimeSheetDisplayData>> GetTimeSheetDates(string selectedDate, Guid projectCode, string currentLocation, int empId, int pageSize);
        Task<TimeSheetViewModel> TimeSheetEvent(int month, int year, Guid projectCode, int page, int pageSize, int empId, int UserId);
        /// <summary>
        /// Takes the entries with a project code, a submit flag, WeekendDate and the mail options,
        /// and returns rows for display.
        /// </summary>
        Task<List<TimeSheetDisplayData>> ApplyTimeSheet(List<TimeSheets> timeSheet, Guid projectcode, bool submit, string currentLocation, int empId, int pageSize, DateTime WeekendDate, bool mailApproval, string ccMaildIds);
        Task<TimeSheetViewModel> TimeSheetApproval(FiltersModel filters, int page, int pageSize, int empId);
        /// <summary>
        /// timesheetId can be null, and timeIds and remarks default to null, so a call can name one
        /// sheet, a list of ids, or both.
        /// </summary>
        Task<ApprovalData> ApproveTimeSheet(int? timesheetId, bool Approved, int employId, int UserId, bool mailApproval, string ccMaildIds, List<int> timeIds = null, string remarks = null);
        Task<AttendanceViewModel> Attendance(FiltersModel filters, int page, int pageSize, int empId);
        Task<ShiftViewModel> Shift(FiltersModel filters, int page, int pageSize, int empId);
        Task<List<HolidayData>> GetAllHoliday(String holidayType, string currentLocation);
        Task<List<HolidayData>> GetHolidayDates(int id, int year, string location);
        /// <summary>
        /// Takes only the manager's id, with no per-sheet ids.
        /// </summary>
        Task<ModelStateResponse> ApproveAllTimeSheet(int managerId);
        /// <summary>
        /// Returns a single PendingRequestsModel for the given employee id.
        /// </summary>
        Task<PendingRequestsModel> GetPendingApprovals(int employeeId);
    }
}
