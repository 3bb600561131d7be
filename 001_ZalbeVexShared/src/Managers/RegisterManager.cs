/*
 * Exposes the register operations behind IRegisterManager as one-line asynchronous pass-throughs
 * to an injected IRegisterService. Each method awaits the service method of the same name. It
 * passes the arguments unchanged and in the same order, then returns the service's result. All
 * lookups, validation, approval, email and paging therefore happen in the service. Apart from the
 * service reference set in the constructor, no method reads or writes any field, so calls have no
 * required order and nothing is cached between them.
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
    /// Adds no behaviour of its own. There are no checks, conversions, retries or catches, so any
    /// exception from the service surfaces to the caller at the await inside the matching method.
    /// </summary>
    public class RegisterManager : IRegisterManager
    { 
        /// <summary>
        /// Every method forwards to this reference. Because it is readonly, it is fixed for the
        /// object's lifetime once the constructor assigns it.
        /// </summary>
        private readonly IRegisterService _registerService;
        private readonly ICodesService _codesService;
        public LeaveViewModel _leaveViewModel;

        /// <summary>
        /// Stores the injected references as given, with no null check. A null registerService is
        /// accepted here, and each later call then throws NullReferenceException when it
        /// dereferences the field.
        /// </summary>
        public RegisterManager(IRegisterService registerService,
            ICodesService codesService)
        {
            _registerService = registerService;
            _codesService = codesService;
        }
        /// <summary>
        /// Returns whatever list the service produces, including an empty list or null, without
        /// copying or filtering it.
        /// </summary>
        public async Task<List<Code>> GetCodes()
        {
            return await _registerService.GetCodes();
        }
        /// <summary>
        /// Adjustment calls follow the same read, add, save and delete pattern as the other record
        /// groups. Reads return lists, and writes return the service's SingleCommandResponse
        /// untouched.
        /// </summary>
        public async Task<List<Adjustment>> GetAllAdjustment()
        {
            return await _registerService.GetAllAdjustment();
        }
        /// <summary>
        /// Even this lookup by id returns a List rather than a single item, so callers must handle
        /// zero, one or many matches as the service reports them.
        /// </summary>
        public async Task<List<Adjustment>> GetAdjustmentById(int employeeId)
        {
            return await _registerService.GetAdjustmentById(employeeId);
        }
        /// <summary>
        /// Add and Save are separate service calls. The manager does not decide between insert and
        /// update, so the caller must pick the right one.
        /// </summary>
        public async Task<SingleCommandResponse> AddAdjustment(Adjustment adjustment)
        {
            return await _registerService.AddAdjustment(adjustment);
        }
        public async Task<SingleCommandResponse> SaveAdjustment(Adjustment adjustment)
        {
            return await _registerService.SaveAdjustment(adjustment);
        }
        public async Task<SingleCommandResponse> DeleteAdjustment(Adjustment adjustment)
        {
            return await _registerService.DeleteAdjustment(adjustment);
        }
         
        /// <summary>
        /// Attendance reads come in two shapes. This one yields Attendance items, while the by-id
        /// lookup below yields AttendanceExtension items.
        /// </summary>
        public async Task<List<Attendance>> GetAllAttendance()
        {
            return await _registerService.GetAllAttendance();
        }
        /// <summary>
        /// Note the element type is AttendanceExtension, not Attendance, unlike GetAllAttendance
        /// and GetAttendanceByMonthAndId.
        /// </summary>
        public async Task<List<AttendanceExtension>> GetAttendanceById(int employeeId)
        {
            return await _registerService.GetAttendanceById(employeeId);
        }
        public async Task<SingleCommandResponse> AddAttendance(Attendance attendance)
        {
            return await _registerService.AddAttendance(attendance);
        }
        public async Task<SingleCommandResponse> SaveAttendance(Attendance attendance)
        {
            return await _registerService.SaveAttendance(attendance);
        }
        public async Task<SingleCommandResponse> DeleteAttendance(Attendance attendance)
        {
            return await _registerService.DeleteAttendance(attendance);
        }

        /// <summary>
        /// Carry-forward records use the same five-call shape: get all, get by id, add, save and
        /// delete.
        /// </summary>
        public async Task<List<CarryForward>> GetAllCarryForward()
        {
            return await _registerService.GetAllCarryForward();
        }
        public async Task<List<CarryForward>> GetCarryForwardById(int employeeId)
        {
            return await _registerService.GetCarryForwardById(employeeId);
        }
        public async Task<SingleCommandResponse> AddCarryForward(CarryForward carryForward)
        {
            return await _registerService.AddCarryForward(carryForward);
        }
        public async Task<SingleCommandResponse> SaveCarryForward(CarryForward carryForward)
        {
            return await _registerService.SaveCarryForward(carryForward);
        }
        public async Task<SingleCommandResponse> DeleteCarryForward(CarryForward carryForward)
        {
            return await _registerService.DeleteCarryForward(carryForward);
        }

        /// <summary>
        /// Comp-off calls mirror the other record groups. The validation, count, email and approval
        /// entry points for comp-off appear further down and are separate service calls.
        /// </summary>
        public async Task<List<CompOff>> GetAllCompOff()
        {
            return await _registerService.GetAllCompOff();
        }
        public async Task<List<CompOff>> GetCompOffById(int employeeId)
        {
            return await _registerService.GetCompOffById(employeeId);
        }
        /// <summary>
        /// The CompOff argument reaches AddCompOff unchanged whatever its parameter name.
        /// </summary>
        public async Task<SingleCommandResponse> AddCompOff(CompOff adjustment)
        {
            return await _registerService.AddCompOff(adjustment);
        }
        public async Task<SingleCommandResponse> SaveCompOff(CompOff compOff)
        {
            return await _registerService.SaveCompOff(compOff);
        }
        public async Task<SingleCommandResponse> DeleteCompOff(CompOff compOff)
        {
            return await _registerService.DeleteCompOff(compOff);
        }

        /// <summary>
        /// DashBoard records are raw rows. The aggregated DashBoardViewModel comes from
        /// LeaveManagement and Adjustments instead.
        /// </summary>
        public async Task<List<DashBoard>> GetAllDashBoard()
        {
            return await _registerService.GetAllDashBoard();
        }
        public async Task<List<DashBoard>> GetDashBoardById(int employeeId)
        {
            return await _registerService.GetDashBoardById(employeeId);
        }
        public async Task<SingleCommandResponse> AddDashBoard(DashBoard dashBoard)
        {
            return await _registerService.AddDashBoard(dashBoard);
        }
        public async Task<SingleCommandResponse> SaveDashBoard(DashBoard dashBoard)
        {
            return await _registerService.SaveDashBoard(dashBoard);
        }
        public async Task<SingleCommandResponse> DeleteDashBoard(DashBoard dashBoard)
        {
            return await _registerService.DeleteDashBoard(dashBoard);
        }

        /// <summary>
        /// Earned-leave records follow the standard get, add, save and delete pattern.
        /// </summary>
        public async Task<List<EarnedLeave>> GetAllEarnedLeave()
        {
            return await _registerService.GetAllEarnedLeave();
        }
        public async Task<List<EarnedLeave>> GetEarnedLeaveById(int employeeId)
        {
            return await _registerService.GetEarnedLeaveById(employeeId);
        }
        public async Task<SingleCommandResponse> AddEarnedLeave(EarnedLeave earnedLeave)
        {
            return await _registerService.AddEarnedLeave(earnedLeave);
        }
        public async Task<SingleCommandResponse> SaveEarnedLeave(EarnedLeave earnedLeave)
        {
            return await _registerService.SaveEarnedLeave(earnedLeave);
        }
        public async Task<SingleCommandResponse> DeleteEarnedLeave(EarnedLeave earnedLeave)
        {
            return await _registerService.DeleteEarnedLeave(earnedLeave);
        }

        /// <summary>
        /// Leave reads come in three forms: all records, by an employee id, and by a
        /// reporting-manager id. Each returns a list directly from the service.
        /// </summary>
        public async Task<List<Leaves>> GetAllLeave()
        {
            return await _registerService.GetAllLeave();
        }
        public async Task<List<Leaves>> GetLeaveById(int employeeId)
        {
            return await _registerService.GetLeaveById(employeeId);
        }
        /// <summary>
        /// The reportingManager integer is passed as is. Which records match it is determined
        /// entirely by the service.
        /// </summary>
        public async Task<List<Leaves>> GetLeaveByReportingManager(int reportingManager)
        {
            return await _registerService.GetLeaveByReportingManager(reportingManager);
        }
        public async Task<SingleCommandResponse> AddLeave(Leaves leave)
        {
            return await _registerService.AddLeave(leave);
        }
        public async Task<SingleCommandResponse> SaveLeave(Leaves leave)
        {
            return await _registerService.SaveLeave(leave);
        }
        public async Task<SingleCommandResponse> DeleteLeave(Leaves leave)
        {
            return await _registerService.DeleteLeave(leave);
        }
         
        /// <summary>
        /// Shift reads can filter by one id, by a list of shift ids, or by month as further below.
        /// </summary>
        public async Task<List<Shift>> GetAllShift()
        {
            return await _registerService.GetAllShift();
        }
        public async Task<List<Shift>> GetShiftById(int employeeId)
        {
            return await _registerService.GetShiftById(employeeId);
        }
        /// <summary>
        /// The list reference is forwarded without copying, so an empty or null list is handled, or
        /// rejected, by the service.
        /// </summary>
        public async Task<List<Shift>> GetShiftByShiftId(List<int> ShiftId)
        {
            return await _registerService.GetShiftByShiftId(ShiftId);
        }
        public async Task<SingleCommandResponse> AddShift(Shift shift)
        {
            return await _registerService.AddShift(shift);
        }
        public async Task<SingleCommandResponse> SaveShift(Shift shift)
        {
            return await _registerService.SaveShift(shift);
        }
        public async Task<SingleCommandResponse> DeleteShift(Shift shift)
        {
            return await _registerService.DeleteShift(shift);
        }

        /// <summary>
        /// Shift-swap records can be fetched by the id of the employee or by the id of the swap
        /// person. These are two separate service queries.
        /// </summary>
        public async Task<List<ShiftSwap>> GetAllShiftSwap()
        {
            return await _registerService.GetAllShiftSwap();
        }
        public async Task<List<ShiftSwap>> GetShiftSwapById(int employeeId)
        {
            return await _registerService.GetShiftSwapById(employeeId);
        }
        public async Task<List<ShiftSwap>> GetShiftSwapBySwapPersonId(int swapPersonId)
        {
            return await _registerService.GetShiftSwapBySwapPersonId(swapPersonId);
        }
        public async Task<SingleCommandResponse> AddShiftSwap(ShiftSwap shiftSwap)
        {
            return await _registerService.AddShiftSwap(shiftSwap);
        }
        public async Task<SingleCommandResponse> SaveShiftSwap(ShiftSwap shiftSwap)
        {
            return await _registerService.SaveShiftSwap(shiftSwap);
        }
        public async Task<SingleCommandResponse> DeleteShiftSwap(ShiftSwap shiftSwap)
        {
            return await _registerService.DeleteShiftSwap(shiftSwap);
        }

        /// <summary>
        /// Timesheets have both single-item and batch writes. The batch variants return
        /// BatchCommandResponse instead of SingleCommandResponse.
        /// </summary>
        public async Task<List<TimeSheets>> GetAllTimeSheet()
        {
            return await _registerService.GetAllTimeSheet();
        }
        public async Task<List<TimeSheets>> GetTimeSheetById(int employeeId)
        {
            return await _registerService.GetTimeSheetById(employeeId);
        }
        public async Task<SingleCommandResponse> AddTimeSheet(TimeSheets timeSheet)
        {
            return await _registerService.AddTimeSheet(timeSheet);
        }
        /// <summary>
        /// Sends the whole list in one service call. The manager does not split it or add items one
        /// by one, so per-item outcomes come only from the returned BatchCommandResponse.
        /// </summary>
        public async Task<BatchCommandResponse> AddTimeSheets(List<TimeSheets> timeSheetList)
        {
            return await _registerService.AddTimeSheets(timeSheetList);
        }
        public async Task<SingleCommandResponse> SaveTimeSheet(TimeSheets timeSheet)
        {
            return await _registerService.SaveTimeSheet(timeSheet);
        }
        /// <summary>
        /// This is the batch counterpart of SaveTimeSheet. As with AddTimeSheets, the list
        /// reference is passed through untouched.
        /// </summary>
        public async Task<BatchCommandResponse> SaveTimeSheets(List<TimeSheets> timeSheetList)
        {
            return await _registerService.SaveTimeSheets(timeSheetList);
        }
        public async Task<SingleCommandResponse> DeleteTimeSheet(TimeSheets timeSheet)
        {
            return await _registerService.DeleteTimeSheet(timeSheet);
        }
        /// <summary>
        /// Only an employee id is passed. The method receives no month argument, so any month
        /// selection happens in the service.
        /// </summary>
        public async Task<List<Attendance>> GetAttendanceByMonthAndId(int employeeId)
        {
            return await _registerService.GetAttendanceByMonthAndId(employeeId);
        }

        public async Task<List<Shift>> GetShiftByMonthAndId(int employeeId)
        {
            return await _registerService.GetShiftByMonthAndId(employeeId);
        }

        /// <summary>
        /// Batch shift insert. It returns BatchCommandResponse, like the timesheet batch calls.
        /// </summary>
        public async Task<BatchCommandResponse> AddShifts(List<Shift> shiftList)
        {
            return await _registerService.AddShifts(shiftList);
        }
        /// <summary>
        /// The defaults are forwarded explicitly. Calling GetAllShiftByMonth() with no arguments
        /// sends year 0 and month 0 to the service, and any defaults declared on the service method
        /// are not used.
        /// </summary>
        public async Task<List<Shift>> GetAllShiftByMonth(int year = 0, int month = 0)
        {
            return await _registerService.GetAllShiftByMonth(year, month);
        }

        /// <summary>
        /// Returns a float count. All six arguments, including the isLOP flag and the duration
        /// Guid, reach the service in the same order, and the manager does no date range check such
        /// as fromdate &lt;= todate.
        /// </summary>
        public async Task<float> GetLeaveCount(int id, DateTime fromdate, DateTime todate,string currentLocation, bool isLOP, Guid duration)
        {
            return await _registerService.GetLeaveCount(id,fromdate,todate, currentLocation, isLOP,duration);
        }

        /// <summary>
        /// Note the argument order: isShift comes before currentLocation here, the reverse of
        /// GetLeaveCount's string-then-bool order. It is forwarded exactly as given.
        /// </summary>
        public async Task<float> GetCompCount(int id, DateTime fromdate, DateTime todate, bool isShift, string currentLocation)
        {
            return await _registerService.GetCompCount(id, fromdate, todate, isShift, currentLocation);
        }

        /// <summary>
        /// The validation calls return ModelStateResponse from the service. The manager neither
        /// inspects it nor blocks a later Add or Save call based on it, so callers must check it
        /// themselves.
        /// </summary>
        public async Task<ModelStateResponse> ValidateComp(CompOff comp)
        {
            return await _registerService.ValidateComp(comp);
        }
        /// <summary>
        /// Only leave validation takes a location string. ValidateComp and ValidateShiftSwap take
        /// just the record.
        /// </summary>
        public async Task<ModelStateResponse> ValidateLeave(Leaves leave, string currentLocation)
        {
            return await _registerService.ValidateLeave(leave, currentLocation);
        }
        public async Task<ModelStateResponse> ValidateShiftSwap(ShiftSwap shift)
        {
            return await _registerService.ValidateShiftSwap(shift);
        }

        /// <summary>
        /// The month defaults to 0. A call with only projectCode forwards month 0 explicitly.
        /// </summary>
        public async Task<List<shiftData>> GetEmployeesByProject(Guid projectCode, int month = 0)
        {
            return await _registerService.GetEmployeesByProject(projectCode, month);
        }

        /// <summary>
        /// Produces a DashBoardViewModel from a holiday type, a location and a user id, all
        /// assembled by the service.
        /// </summary>
        public async Task<DashBoardViewModel> LeaveManagement(String holidayType, string currentLocation, int userId)
        {
            return await _registerService.LeaveManagement(holidayType, currentLocation,userId);
        }

        public async Task<List<DateTime>> GetShiftAndSwapDates(int employeeId)
        {
            return await _registerService.GetShiftAndSwapDates(employeeId);
        }

        /// <summary>
        /// This paged view takes (filters, page, pageSize, empId), the same order as LeaveRequest,
        /// TimeSheet, Attendance and Shift.
        /// </summary>
        public async Task<ShiftViewModel> ShiftSwap(FiltersModel filters, int page, int pageSize, int empId)
        {
            return await _registerService.ShiftSwap(filters, page, pageSize, empId);
        }

        /// <summary>
        /// leaveType is a nullable Guid, so null is forwarded as null. Iscarryforward defaults to
        /// false, so DashboardDetails(f, 1, 10, 7, null) sends false as the last argument.
        /// </summary>
        public async Task<LeaveViewModel> DashboardDetails(FiltersModel filters, int page, int pageSize, int empId, Guid? leaveType, bool Iscarryforward = false)
        {
            return await _registerService.DashboardDetails(filters, page, pageSize, empId, leaveType, Iscarryforward);
        }

        /// <summary>
        /// The parameter order differs from the other paged views: empId comes before page and
        /// pageSize. Calling Adjustments(f, 7, 1, 10) passes empId 7, page 1 and pageSize 10, and
        /// the service receives them in that same order.
        /// </summary>
        public async Task<DashBoardViewModel> Adjustments(FiltersModel filters, int empId, int page, int pageSize)
        {
            return await _registerService.Adjustments(filters, empId, page, pageSize);
        }
         
        /// <summary>
        /// Like Adjustments, empId precedes page and pageSize, and currentLocation is appended
        /// last.
        /// </summary>
        public async Task<LeaveViewModel> LeaveSummary(FiltersModel filters, int empId, int page, int pageSize, string currentLocation)
        {
            return await _registerService.LeaveSummary(filters, empId, page, pageSize, currentLocation);
        }

        /// <summary>
        /// This returns a plain Task with no result. With the defaults, LeaveEmailTrigger(leave,
        /// cc) forwards false for isEdited, isCancelled and isApply, and the manager does not check
        /// that the flags agree.
        /// </summary>
        public async Task LeaveEmailTrigger(Leaves leave, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false)
        {
            await _registerService.LeaveEmailTrigger(leave, ccMaildIds, isEdited, isCancelled, isApply);
        }
        /// <summary>
        /// Same shape and defaults as LeaveEmailTrigger, but for a CompOff record.
        /// </summary>
        public async Task CompEmailTrigger(CompOff comp, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false)
        {
            await _registerService.CompEmailTrigger(comp, ccMaildIds, isEdited, isCancelled, isApply);
        }
        /// <summary>
        /// Same shape and defaults as the other email triggers, but for a ShiftSwap record.
        /// </summary>
        public async Task ShiftSwapEmailTrigger(ShiftSwap shiftswap, string ccMaildIds, bool isEdited = false, bool isCancelled = false, bool isApply = false)
        {
            await _registerService.ShiftSwapEmailTrigger(shiftswap, ccMaildIds, isEdited, isCancelled, isApply);
        }

        /// <summary>
        /// Leave, comp-off and shift-swap request lists share one signature. Only the service
        /// method called differs.
        /// </summary>
        public async Task<LeaveViewModel> LeaveRequest(FiltersModel filters, int page, int pageSize, int empId)
        {
            return await _registerService.LeaveRequest(filters, page, pageSize, empId);
        }

        public async Task<LeaveViewModel> CompOffRequest(FiltersModel filters, int page, int pageSize, int empId)
        {
            return await _registerService.CompOffRequest(filters, page, pageSize, empId);
        }

        public async Task<ShiftViewModel> ShiftSwapRequest(FiltersModel filters, int page, int pageSize, int empId)
        {
            return await _registerService.ShiftSwapRequest(filters, page, pageSize, empId);
        }
        /// <summary>
        /// The approval decision and the acting employee id go straight to the service, which
        /// returns the resulting model state. The manager does not send any email afterwards.
        /// </summary>
        public async Task<ModelStateResponse> ApproveLeave(Leaves leave,bool approval, int empId)
        {
            return await _registerService.ApproveLeave(leave,approval, empId);
        }
        public async Task<ModelStateResponse> ApproveCompOff(CompOff compoff, bool approval, int empId)
        {
            return await _registerService.ApproveCompOff(compoff, approval,empId);
        }

        public async Task<ModelStateResponse> ApproveShiftSwap(ShiftSwap shiftswap, bool approval,  int empId)
        {
            return await _registerService.ApproveShiftSwap(shiftswap, approval, empId);
        }

        /// <summary>
        /// Paged timesheet view with the common (filters, page, pageSize, empId) ordering.
        /// </summary>
        public async Task<TimeSheetViewModel> TimeSheet(FiltersModel filters, int page, int pageSize, int empId)
        {
            return await _registerService.TimeSheet(filters, page, pageSize, empId);
        }

        /// <summary>
        /// selectedDate is passed as a string, unparsed. Date format handling, and any rejection,
        /// belongs to the service.
        /// </summary>
        public async Task<List<TimeSheetDisplayData>> GetTimeSheetDates(string selectedDate, Guid projectCode, string currentLocation, int empId, int pageSize)
        {
            return await _registerService.GetTimeSheetDates(selectedDate, projectCode, currentLocation,empId, pageSize);
        }
    

        /// <summary>
        /// month comes before year here, the opposite of GetAllShiftByMonth's year-then-month
        /// order. A swapped pair would reach the service unchanged.
        /// </summary>
        public async Task<TimeSheetViewModel> TimeSheetEvent(int month, int year, Guid projectCode, int page, int pageSize, int empId, int UserId)
        {
            return await _registerService.TimeSheetEvent(month, year, projectCode, page, pageSize, empId, UserId);
        }

        /// <summary>
        /// A single call carries the entries, the submit flag, the week-end date and the mail
        /// settings. The returned display rows come from the service; the manager does not
        /// re-query.
        /// </summary>
        public async Task<List<TimeSheetDisplayData>> ApplyTimeSheet(List<TimeSheets> timeSheet, Guid projectcode, bool submit, string currentLocation, int empId,
            int pageSize, DateTime WeekendDate, bool mailApproval, string ccMaildIds)
        {
            return await _registerService.ApplyTimeSheet(timeSheet, projectcode, submit, currentLocation, empId, pageSize, WeekendDate, mailApproval, ccMaildIds);
        }

        /// <summary>
        /// The nullable month, year and date default to null and are forwarded as null when
        /// omitted. TimesheetEmail(1, 2, true, false, cc) therefore sends null for all three.
        /// </summary>
        public async Task TimesheetEmail(int employId, int reportingmanager, bool isApply, bool Approved, string ccMaildIds, int? month = null, int? year = null, DateTime? date = null)
        {
            await _registerService.TimesheetEmail(employId, reportingmanager, isApply, Approved, ccMaildIds, month, year, date);
        }

        public async Task<TimeSheetViewModel> TimeSheetApproval(FiltersModel filters, int page, int pageSize, int empId)
        {
            return await _registerService.TimeSheetApproval(filters, page, pageSize, empId);
        }

        /// <summary>
        /// timesheetId is nullable, and timeIds and remarks default to null. The manager forwards
        /// any mix of single id and id list unchanged, leaving the service to interpret them.
        /// </summary>
        public async Task<ApprovalData> ApproveTimeSheet(int? timesheetId, bool Approved, int employId, int UserId,
            bool mailApproval, string ccMaildIds, List<int> timeIds = null, string remarks = null)
        {
            return await _registerService.ApproveTimeSheet(timesheetId, Approved, employId, UserId, mailApproval, ccMaildIds, timeIds, remarks);
        }

        public async Task<AttendanceViewModel> Attendance(FiltersModel filters, int page, int pageSize, int empId)
        {
            return await _registerService.Attendance(filters, page, pageSize, empId);
        }

        public async Task<ShiftViewModel> Shift(FiltersModel filters, int page, int pageSize, int empId)
        {
            return await _registerService.Shift(filters, page, pageSize, empId);
        }

        /// <summary>
        /// Returns calendar events for the given employee id as a list built by the service.
        /// </summary>
        public async Task<List<CalendarEvents>> GetEvents(int empId)
        {
            return await _registerService.GetEvents(empId);
        }
        /// <summary>
        /// The holiday type and location strings are forwarded without trimming or case changes.
        /// </summary>
        public async Task<List<HolidayData>> GetAllHoliday(String holidayType, string currentLocation)
        {
            return await _registerService.GetAllHoliday(holidayType, currentLocation);
        }
        /// <summary>
        /// The year is an int, passed as is. There is no range check, so 0 or a negative value
        /// reaches the service.
        /// </summary>
        public async Task<List<HolidayData>> GetHolidayDates(int id, int year, string location)
        {
            return await _registerService.GetHolidayDates(id, year, location);
        }

        /// <summary>
        /// These two update calls return SingleCommandResponse like the plain Save methods, but
        /// they hit distinct service endpoints.
        /// </summary>
        public async Task<SingleCommandResponse> UpdateLeaveByType(Leaves leaves)
        {
            return await _registerService.UpdateLeaveByType(leaves);
        }

        public async Task<SingleCommandResponse> UpdateDashBoardCompOff(CompOff compoff)
        {
            return await _registerService.UpdateDashBoardCompOff(compoff);
        }

        /// <summary>
        /// selectedDates is a raw string, like selectedDate in GetTimeSheetDates, and the manager
        /// does not parse it.
        /// </summary>
        public async Task<TimeSheetViewModel> GetWeeklyTimeSheet(int id,string selectedDates,string location, Guid projectcode,int pageSize)
        {
            return await _registerService.GetWeeklyTimeSheet(id, selectedDates,location,projectcode,pageSize);
        }

        /// <summary>
        /// isOverallValidate defaults to false, so ValidateBooking(b) forwards false.
        /// </summary>
        public async Task<ModelStateResponse> ValidateBooking(ConferenceBooking booking, bool isOverallValidate = false)
        {
            return await _registerService.ValidateBooking(booking, isOverallValidate);
        }

        /// <summary>
        /// The id comes first, then the filters, the reverse of the FiltersModel-first order of
        /// most paged views.
        /// </summary>
        public async Task<ConferenceViewModel> ConferenceBooking(int id, FiltersModel filters)
        {
            return await _registerService.ConferenceBooking(id, filters);
        }

        /// <summary>
        /// The search term is forwarded untouched. An empty or null term is handled by the service.
        /// </summary>
        public async Task<List<AutoCompleteModel>> AutoComplete(string term)
        {
            return await _registerService.AutoComplete(term);
        }
        public async Task<List<AutoCompleteModel>> EditAutoCompleteValue(int conferenceId)
        {
            return await _registerService.EditAutoCompleteValue(conferenceId);
        }

        /// <summary>
        /// Returns a ModelStateResponse rather than a command response, like the validation and
        /// approval calls.
        /// </summary>
        public async Task<ModelStateResponse> BlockConferenceRoom(int id, ConferenceBooking ConferenceBookings)
        {
            return await _registerService.BlockConferenceRoom(id, ConferenceBookings);
        }

        public async Task<List<ConferenceBooking>> GetConferenceEvents(int id)
        {
            return await _registerService.GetConferenceEvents(id);
        }

        /// <summary>
        /// Takes two ids and reports the outcome through ModelStateResponse. Unlike the record
        /// Delete methods, it does not take a booking object.
        /// </summary>
        public async Task<ModelStateResponse> DeleteBooking(int conferenceId, int employeeId)
        {
            return await _registerService.DeleteBooking(conferenceId, employeeId);
        }

        public async Task<List<ConferenceBooking>> GetAllBooking()
        {
            return await _registerService.GetAllBooking();
        }

        public async Task<ConferenceViewModel> ConferenceCalendar(FiltersModel filter)
        {
            return await _registerService.ConferenceCalendar(filter);
        }
        /// <summary>
        /// A single manager id drives a bulk approval in the service. The manager does not loop
        /// over individual timesheets.
        /// </summary>
        public async Task<ModelStateResponse> ApproveAllTimeSheet(int managerId)
        {
            return await _registerService.ApproveAllTimeSheet(managerId);
        }
        /// <summary>
        /// Returns the service's aggregated PendingRequestsModel for the employee id as is.
        /// </summary>
        public async Task<PendingRequestsModel> GetPendingApprovals(int employeeId)
        {
            return await _registerService.GetPendingApprovals(employeeId);
        }
    }
}
