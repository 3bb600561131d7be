// The stand-in of the users gateway server (the real one is not in this code base): the
// Register controller's reads for the home page, the register and the leave dashboard.
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Portal.Gateways.Users.Core.Models;

namespace Gateway.Routes
{
    /// <summary>
    /// Register/*: one employee's leaves, attendance, shifts and timesheets, holidays of a
    /// location, and the requests waiting for a manager.
    /// </summary>
    public static class RegisterRoutes
    {
        public static void Map(IEndpointRouteBuilder routes, Store store)
        {
            routes.MapGet("Register/GetLeaveById/{employeeId:int}", (int employeeId) => store.Reply(() =>
                store.Leaves.Where(l => l.EmployeeId == employeeId).OrderByDescending(l => l.FromDate).ToList()));

            routes.MapGet("Register/GetAttendanceById/{employeeId:int}", (int employeeId) => store.Reply(() =>
                store.Attendances.Where(a => a.EmployeeId == employeeId).OrderByDescending(a => a.Date).ToList()));

            routes.MapGet("Register/GetShiftById/{employeeId:int}", (int employeeId) => store.Reply(() =>
                store.Shifts.Where(s => s.EmployeeId == employeeId).OrderBy(s => s.Date).ToList()));

            // ?holidayType&currentLocation
            routes.MapGet("Register/GetAllHoliday", (HttpRequest request) => store.Reply(() =>
                store.HolidaysAt(request.Text("currentLocation"), request.Text("holidayType"))));

            // ?empId: the requests of empId's reportees that wait for empId; timesheets count one
            // request per employee, month and project.
            routes.MapGet("Register/GetPendingApprovals", (HttpRequest request) => store.Reply(() =>
            {
                var team = store.ReporteesOf(request.Int("empId")).Select(e => e.EmployeeId).ToList();
                return new PendingRequestsModel
                {
                    LeaveRequests = store.Leaves.Count(l => team.Contains(l.EmployeeId) && store.AwaitsApproval(l.Approved)),
                    CompOffRequests = store.CompOffs.Count(c => team.Contains(c.EmployeeId) && store.AwaitsApproval(c.Approved)),
                    ShiftSwapRequests = store.ShiftSwaps.Count(s => team.Contains(s.EmployeeId) && store.AwaitsApproval(s.Approved)),
                    TimeSheetsRequests = store.TimeSheets.Where(t => team.Contains(t.EmployeeId) && t.Submitted && t.Approved == store.Status("Pending"))
                        .Select(t => new { t.EmployeeId, t.Date.Year, t.Date.Month, t.ProjectCode }).Distinct().Count(),
                    IsManager = team.Count > 0
                };
            }));

            // ?page&pageSize&empId ⟨FiltersModel⟩: the employee's timesheets, latest first.
            routes.MapPost("Register/TimeSheet", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                var employeeId = request.Int("empId");
                return store.Reply(() => new TimeSheetViewModel
                {
                    TimeSheets = Store.Page(Store.Filter(store.TimeSheets.Where(t => t.EmployeeId == employeeId), filter, t => t.Date, t => t.Approved, t => t.ProjectCode)
                        .OrderByDescending(t => t.Date).ThenBy(t => t.TimeSheetId), request.Int("page", 1), request.Int("pageSize")),
                    Codes = store.CodesOf("ApprovalStatus", "Project Assignation"),
                    BaseEmployees = store.Employees.Where(e => e.EmployeeId == employeeId).ToList(),
                    FiltersModel = filter
                });
            });

            // ?holidayType&currentLocation&userId: the user's leave balances, leaves, comp-offs
            // and the location's holidays.
            routes.MapGet("Register/LeaveManagement", (HttpRequest request) => store.Reply(() =>
            {
                var userId = request.Int("userId");
                return new DashBoardViewModel
                {
                    DashBoards = store.DashBoards.Where(d => d.EmployeeId == userId).OrderByDescending(d => d.Year).Select(d => LeaveRoutes.Figures(store, d)).ToList(),
                    Leaves = store.Leaves.Where(l => l.EmployeeId == userId).OrderByDescending(l => l.FromDate).ToList(),
                    CompOffs = store.CompOffs.Where(c => c.EmployeeId == userId).OrderByDescending(c => c.FromDate).ToList(),
                    HolidayDates = store.HolidaysAt(request.Text("currentLocation"), request.Text("holidayType")),
                    HolidayType = request.Text("holidayType"),
                    Codes = store.CodesOf("ApprovalStatus", "Duration", "Leave Type"),
                    EmployeeId = userId
                };
            }));

            // ?empId&page&pageSize&currentLocation ⟨FiltersModel⟩: the employee's leaves, latest
            // first.
            routes.MapPost("Register/LeaveSummary", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                var employeeId = request.Int("empId");
                return store.Reply(() => new LeaveViewModel
                {
                    Leaves = Store.Page(Store.Filter(store.Leaves.Where(l => l.EmployeeId == employeeId), filter, l => l.FromDate, l => l.Approved)
                        .OrderByDescending(l => l.FromDate).ThenBy(l => l.LeavesId), request.Int("page", 1), request.Int("pageSize")),
                    Holidays = store.HolidaysAt(request.Text("currentLocation")),
                    Codes = store.CodesOf("ApprovalStatus", "Duration", "Leave Type"),
                    FiltersModel = filter,
                    Title = "Leave Summary",
                    EmployeeId = employeeId
                });
            });
        }
    }
}
