/*
 * Declares the asynchronous contract for register data used by the users presentation layer. It
 * covers create, update, delete and lookup for adjustments, attendance, carry-forward, comp-off,
 * dashboard, earned leave, leave, shift, shift swap and timesheet records. It also covers
 * composite operations that return paged view models, validate or approve requests, compute day
 * counts, send emails, and manage holidays and conference bookings. Every member returns a Task,
 * so callers must await it. Single writes report through SingleCommandResponse, list writes
 * through BatchCommandResponse, and validations and approvals through ModelStateResponse.
 */
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public interface IRegisterService
    {
        #region Code
        /// <summary>
        /// The return type is fully qualified, so it is always the shared Code model whatever else
        /// is imported.
        /// </summary>
        Task<List<Shared.Core.Models.Code>> GetCodes();
        #endregion
        #region Adjustment
        /// <summary>
        /// The fully qualified names fix every member in this region to the register microservice's
        /// Adjustment model.
        /// </summary>
        Task<List<Microservices.Register.Core.Models.Adjustment>> GetAllAdjustment();
        /// <summary>
        /// Takes an employee id and returns a list, so one id selects a set of adjustments rather
        /// than one record.
        /// </summary>
        Task<List<Microservices.Register.Core.Models.Adjustment>> GetAdjustmentById(int employeeId);
        Task<SingleCommandResponse> AddAdjustment(Microservices.Register.Core.Models.Adjustment attendance);
        Task<SingleCommandResponse> SaveAdjustment(Microservices.Register.Core.Models.Adjustment attendance);
        Task<SingleCommandResponse> DeleteAdjustment(Microservices.Register.Core.Models.Adjustment attendance);
        #endregion

        #region Attendance
        Task<List<Attendance>> GetAllAttendance();
        /// <summary>
        /// Returns the business layer's AttendanceExtension shape rather than the plain Attendance
        /// returned by GetAllAttendance.
        /// </summary>
        Task<List<Presentation.Users.Business.Models.AttendanceExtension>> GetAttendanceById(int employeeId);
        Task<SingleCommandResponse> AddAttendance(Attendance attendance);
        Task<SingleCommandResponse> SaveAttendance(Attendance attendance);
        Task<SingleCommandResponse> DeleteAttendance(Attendance attendance);
        #endregion

        #region CarryForward
        Task<List<CarryForward>> GetAllCarryForward();
        Task<List<CarryForward>> GetCarryForwardById(int employeeId);
        Task<SingleCommandResponse> AddCarryForward(CarryForward carryforward);
        Task<SingleCommandResponse> SaveCarryForward(CarryForward carryforward);
        Task<SingleCommandResponse> DeleteCarryForward(CarryForward carryforward);
        #endregion

        #region CompOff
        Task<List<CompOff>> GetAllCompOff();
        Task<List<CompOff>> GetCompOffById(int employeeId);
        /// <summary>
        /// Takes a comp-off id and returns one record, unlike GetCompOffById, which takes an
        /// employee id and returns a list.
        /// </summary>
        Task<CompOff> GetCompOffByCompOffId(int compoffid);
        Task<SingleCommandResponse> AddCompOff(CompOff compOff);
        Task<SingleCommandResponse> SaveCompOff(CompOff compOff);
        Task<SingleCommandResponse> DeleteCompOff(CompOff compOff);
        #endregion

        #region DashBoard
        Task<List<DashBoard>> GetAllDashBoard();
        Task<List<DashBoard>> GetDashBoardById(int employeeId);
        Task<SingleCommandResponse> AddDashBoard(DashBoard dashBoard);
        Task<SingleCommandResponse> SaveDashBoard(DashBoard dashBoard);
        Task<SingleCommandResponse> DeleteDashBoard(DashBoard dashBoard);
        #endregion

        #region EarnedLeave
        Task<List<EarnedLeave>> GetAllEarnedLeave();
        Task<List<EarnedLeave>> GetEarnedLeaveById(int employeeId);
        Task<SingleCommandResponse> AddEarnedLeave(EarnedLeave earnedLeave);
        Task<SingleCommandResponse> SaveEarnedLeave(EarnedLeave earnedLeave);
        Task<SingleCommandResponse> DeleteEarnedLeave(EarnedLeave earnedLeave);
        #endregion

        #region Leaves
        Task<List<Leaves>> GetAllLeave();
        /// <summary>
        /// Takes a leave id and returns one record, whereas GetLeaveById below takes an employee id
        /// and returns a list.
        /// </summary>
        Task<Leaves> GetLeaveByLeaveId(int leaveid);
        Task<List<Leaves>> GetLeaveById(int employeeId);
        /// <summary>
        /// Selects leaves by the reporting manager's id rather than the applicant's.
        /// </summary>
        Task<List<Leaves>> GetLeaveByReportingManager(int reportingManager);
        Task<SingleCommandResponse> AddLeave(Leaves leave);
        Task<SingleCommandResponse> SaveLeave(Leaves leave);
        Task<SingleCommandResponse> DeleteLeave(Leaves leave);
        #endregion

        #region Shift
        Task<List<Shift>> GetAllShift();
        Task<List<Shift>> GetShiftById(int employeeId);
        /// <summary>
        /// Takes a list of shift ids and returns the matching shifts in one call.
        /// </summary>
        Task<List<Shift>> GetShiftByShiftId(List<int> ShiftId);
        Task<SingleCommandResponse> AddShift(Shift shift);
        Task<SingleCommandResponse> SaveShift(Shift shift);
        Task<SingleCommandResponse> DeleteShift(Shift shift);
        #endregion

        #region ShiftSwap
        Task<List<ShiftSwap>> GetAllShiftSwap();
        /// <summary>
        /// Selects swaps by the swap person's id, as distinct from the employee id used by
        /// GetShiftSwapById.
        /// </summary>
        Task<List<ShiftSwap>> GetShiftSwapBySwapPersonId(int swapPersonId);
        Task<List<ShiftSwap>> GetShiftSwapById(int employeeId);
        Task<ShiftSwap> GetShiftSwapBySwapId(int shiftswapid);
        Task<SingleCommandResponse> AddShiftSwap(ShiftSwap shiftSwap);
        Task<SingleCommandResponse> SaveShiftSwap(ShiftSwap shiftSwap);
        Task<SingleCommandResponse> DeleteShiftSwap(ShiftSwap shiftSwap);
        #endregion

        #region TimeSheet
        Task<List<TimeSheets>> GetAllTimeSheet();
        Task<List<TimeSheets>> GetTimeSheetById(int employeeId);
        Task<SingleCommandResponse> AddTimeSheet(TimeSheets timeSheet);
        /// <summary>
        /// The list forms take many timesheets at once and report through a single
        /// BatchCommandResponse.
        /// </summary>
        Task<BatchCommandResponse> AddTimeSheets(List<TimeSheets> timeSheetList);
        Task<BatchCommandResponse> SaveTimeSheets(List<TimeSheets> timeSheetList);
        Task<SingleCommandResponse> SaveTimeSheet(TimeSheets timeSheet);
        Task<SingleCommandResponse> DeleteTimeSheet(TimeSheets timeSheet);
        #endregion


        Task<List<Attendance>> GetAttendanceByMonthAndId(int employeeId);
        Task<List<Shift>> GetShiftByMonthAndId(int employeeId);

        Task<BatchCommandResponse> AddShifts(List<Shift> shiftList);

        /// <summary>
        /// Year and month default to 0, so callers may omit them; both methods share this default.
        /// </summary>
        Task<List<Attendance>> GetAllAttendanceByMonth(int year = 0, int month = 0);
        Task<List<Shift>> GetAllShiftByMonth(int year = 0, int month = 0);

        /// <summary>
        /// Returns a float, so the count need not be a whole number; duration is passed as a Guid,
        /// and isLOP plus currentLocation are inputs to the count.
        /// </summary>
        Task<float> GetLeaveCount(int id, DateTime fromdate, DateTime todate, string currentLocation, bool isLOP, Guid duration);
        /// <summary>
        /// Validation results come back as a ModelStateResponse rather than as thrown errors.
        /// </summary>
        Task<ModelStateResponse> ValidateComp(CompOff comp);
        Task<ModelStateResponse> ValidateLeave(Leaves leave, string currentLocation);
        Task<ModelStateResponse> ValidateShiftSwap(ShiftSwap shift);
        Task<float> GetCompCount(int id, DateTime fromdate, DateTime todate, bool isShift, string currentLocation);

        Task<List<shiftData>> GetEmployeesByProject(Guid projectCode, int month = 0);
        Task<DashBoardViewModel> LeaveManagement(string holidayType, string currentLocation, int userId);

        Task<List<DateTime>> GetShiftAndSwapDates(int employeeId);

        /// <summary>
        /// Parameter order is filters, page, pageSize, empId; Adjustments and LeaveSummary below
        /// put empId before page, so positional calls must follow each signature.
        /// </summary>
        Task<ShiftViewModel> ShiftSwap(FiltersModel filters, int page, int pageSize, int empId);

        /// <summary>
        /// leaveType is nullable and Iscarryforward defaults to false, so both may be omitted.
        /// </summary>
        Task<LeaveViewModel> DashboardDetails(FiltersModel filters, int page, int pageSize, int empId, Guid? leaveType, bool Iscarryforward = false);

        /// <summary>
        /// Here empId comes before page and pageSize.
        /// </summary>
        Task<DashBoardViewModel> Adjustments(FiltersModel filters, int empId, int page, int pageSize);

        Task<LeaveViewModel> LeaveSummary(FiltersModel filters, int empId, int page, int pageSize, string currentLocation);
        /// <summary>
        /// The three email triggers share one shape: a CC string plus isEdited, isCancelled and
        /// isApply flags that all default to false.
        /// </summary>
        Task LeaveEmailTrigger(Leaves leave, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false);
        Task CompEmailTrigger(CompOff comp, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false);
        Task ShiftSwapEmailTrigger(ShiftSwap shiftswap, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false);


        Task<LeaveViewModel> LeaveRequest(FiltersModel filters, int page, int pageSize, int empId);
        Task<LeaveViewModel> CompOffRequest(FiltersModel filters, int page, int pageSize, int empId);
        Task<ShiftViewModel> ShiftSwapRequest(FiltersModel filters, int page, int pageSize, int empId);

        /// <summary>
        /// The approval flag and the acting employee id accompany the request being approved or
        /// rejected.
        /// </summary>
        Task<ModelStateResponse> ApproveLeave(Leaves leave, bool approval, int empId);
        Task<ModelStateResponse> ApproveCompOff(CompOff compoff, bool approval, int empId);
        Task<ModelStateResponse> ApproveShiftSwap(ShiftSwap shiftswap, bool approval, int empId);

        Task<TimeSheetViewModel> TimeSheet(FiltersModel filters, int page, int pageSize, int empId);
        /// <summary>
        /// selectedDate is passed as a string, not a DateTime.
        /// </summary>
        Task<List<TimeSheetDisplayData>> GetTimeSheetDates(string selectedDate, Guid projectCode, string currentLocation, int empId, int pageSize);
        Task<TimeSheetViewModel> TimeSheetEvent(int month, int year, Guid projectCode, int page, int pageSize, int empId, int UserId);
        /// <summary>
        /// The submit, mailApproval and ccMaildIds arguments accompany the batch of timesheets, and
        /// the result is display data, not a command response.
        /// </summary>
        Task<List<TimeSheetDisplayData>> ApplyTimeSheet(List<TimeSheets> timeSheet, Guid projectcode, bool submit, string currentLocation, int empId, int pageSize, DateTime WeekendDate, bool mailApproval, string ccMaildIds);
        /// <summary>
        /// Month, year and date are nullable and default to null, so a caller may pass any subset
        /// of them.
        /// </summary>
        Task TimesheetEmail(int employId, int reportingmanager, bool isApply, bool Approved, string ccMaildIds, int? month = null, int? year = null, DateTime? date = null);

        Task<TimeSheetViewModel> TimeSheetApproval(FiltersModel filters, int page, int pageSize, int empId);
        /// <summary>
        /// timesheetId is nullable, and timeIds and remarks default to null, so one id, a list of
        /// ids or both may be supplied.
        /// </summary>
        Task<ApprovalData> ApproveTimeSheet(int? timesheetId, bool Approved, int employId, int UserId, bool mailApproval, string ccMaildIds, List<int> timeIds = null, string remarks = null);

        Task<AttendanceViewModel> Attendance(FiltersModel filters, int page, int pageSize, int empId);
        Task<ShiftViewModel> Shift(FiltersModel filters, int page, int pageSize, int empId);
        Task<List<CalendarEvents>> GetEvents(int empId);
        Task<List<HolidayData>> GetAllHoliday(string holidayType, string currentLocation);
        Task<List<HolidayData>> GetHolidayDates(int id, int year, string location);
        Task<SingleCommandResponse> UpdateLeaveByType(Leaves leaves);
        Task<SingleCommandResponse> UpdateDashBoardCompOff(CompOff compoff);

        Task<TimeSheetViewModel> GetWeeklyTimeSheet(int id, string selectedDates, string location, Guid projectcode, int pageSize);

        /// <summary>
        /// isOverallValidate defaults to false.
        /// </summary>
        Task<ModelStateResponse> ValidateBooking(ConferenceBooking booking, bool isOverallValidate = false);

        Task<ConferenceViewModel> ConferenceBooking(int id, FiltersModel filters);
        Task<List<AutoCompleteModel>> AutoComplete(string term);
        Task<List<AutoCompleteModel>> EditAutoCompleteValue(int conferenceId);
        Task<ModelStateResponse> BlockConferenceRoom(int id, ConferenceBooking ConferenceBookings);
        Task<List<ConferenceBooking>> GetConferenceEvents(int id);
        /// <summary>
        /// Takes both the booking id and the employee id.
        /// </summary>
        Task<ModelStateResponse> DeleteBooking(int conferenceId, int employeeId);
        Task<List<ConferenceBooking>> GetAllBooking();
        Task<ConferenceViewModel> ConferenceCalendar(FiltersModel filter);
        /// <summary>
        /// Takes only the manager id, with no list of timesheets.
        /// </summary>
        Task<ModelStateResponse> ApproveAllTimeSheet(int managerId);
        Task<PendingRequestsModel> GetPendingApprovals(int empId);

    }
}
