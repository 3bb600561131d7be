// The stand-in of the users gateway server (the real one is not in this code base): the
// Register controller's leave and comp-off actions.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Responses;

namespace Gateway.Routes
{
    /// <summary>
    /// Register/*: an employee's leave lists, accruals and adjustments, day counts, validation,
    /// and adding or saving leaves and comp-offs.
    /// </summary>
    public static class LeaveRoutes
    {
        public static void Map(IEndpointRouteBuilder routes, Store store)
        {
            // ?page&pageSize&empId&leaveType&Iscarryforward ⟨FiltersModel⟩: the employee's leaves
            // of leaveType (all when none), comp-offs, earned-leave accruals and, when asked,
            // carry-forwards, latest first.
            routes.MapPost("Register/DashboardDetails", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                int employeeId = request.Int("empId"), page = request.Int("page", 1), pageSize = request.Int("pageSize");
                var leaveType = request.Guid("leaveType");
                return store.Reply(() => new LeaveViewModel
                {
                    Leaves = Store.Page(Store.Filter(store.Leaves.Where(l => l.EmployeeId == employeeId && (leaveType == null || l.LeaveType == leaveType)), filter, l => l.FromDate, l => l.Approved)
                        .OrderByDescending(l => l.FromDate), page, pageSize),
                    CompOffs = Store.Page(Store.Filter(store.CompOffs.Where(c => c.EmployeeId == employeeId), filter, c => c.FromDate, c => c.Approved)
                        .OrderByDescending(c => c.FromDate), page, pageSize),
                    EarnedLeaves = Store.Page(Store.Filter(store.EarnedLeaves.Where(e => e.EmployeeId == employeeId), filter, e => MonthOf(store, e.Month, e.Year), e => e.Approved)
                        .OrderByDescending(e => MonthOf(store, e.Month, e.Year)), page, pageSize),
                    CarryForwards = request.Bool("Iscarryforward") ? Store.Page(store.CarryForwards.Where(c => c.EmployeeId == employeeId).OrderByDescending(c => c.Year), page, pageSize) : null,
                    IsCarryForward = request.Bool("Iscarryforward"),
                    LeaveTypeCode = leaveType,
                    Codes = store.CodesOf("ApprovalStatus", "Duration", "Leave Type", "Month", "Earned Rate"),
                    FiltersModel = filter,
                    EmployeeId = employeeId
                });
            });

            // ?empId&page&pageSize ⟨FiltersModel⟩: the employee's balance adjustments, latest first.
            routes.MapPost("Register/Adjustments", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                var employeeId = request.Int("empId");
                return store.Reply(() => new DashBoardViewModel
                {
                    Adjustments = Store.Page(Store.Filter(store.Adjustments.Where(a => a.EmployeeId == employeeId), filter, a => MonthOf(store, a.Month, a.Year), a => a.Approved)
                        .OrderByDescending(a => MonthOf(store, a.Month, a.Year)), request.Int("page", 1), request.Int("pageSize")),
                    Codes = store.CodesOf("ApprovalStatus", "Month"),
                    FiltersModel = filter,
                    EmployeeId = employeeId
                });
            });

            // ?id&year&location: the location's holidays of that year.
            routes.MapGet("Register/GetHolidayDates", (HttpRequest request) => store.Reply(() =>
                store.HolidaysAt(request.Text("location")).Where(h => h.Date.Year == request.Int("year")).ToList()));

            routes.MapGet("Register/GetCompOffById/{employeeId:int}", (int employeeId) => store.Reply(() =>
                store.CompOffs.Where(c => c.EmployeeId == employeeId).OrderByDescending(c => c.FromDate).ToList()));

            // ?employeeId: the days of the employee's shifts, an approved swap's day moved to its
            // SwapTo.
            routes.MapGet("Register/GetShiftAndSwapDates", (HttpRequest request) => store.Reply(() =>
            {
                var swaps = store.ShiftSwaps.Where(s => s.EmployeeId == request.Int("employeeId") && s.Approved == store.Status("Approved")).ToList();
                return store.Shifts.Where(s => s.EmployeeId == request.Int("employeeId")).Select(s => s.Date.Date)
                    .Except(swaps.Select(s => s.Date.Date)).Union(swaps.Select(s => s.SwapTo.Date)).OrderBy(d => d).ToList();
            }));

            // ?id&fromdate&todate&currentLocation&isLOP&duration: the days from fromdate to todate
            // that are not a weekend or a whole-day public holiday of the location (for loss of
            // pay every day counts), halved for a half-day duration.
            routes.MapGet("Register/GetLeaveCount", (HttpRequest request) => store.Reply(() =>
            {
                DateTime from = Date(request, "fromdate"), to = Date(request, "todate");
                var off = store.HolidaysAt(request.Text("currentLocation")).Where(h => h.Type != "Regional Holiday" && !h.isHalfday).Select(h => h.Date.Date).ToList();
                var days = Enumerable.Range(0, Math.Max((to - from).Days + 1, 0)).Select(i => from.AddDays(i))
                    .Count(d => request.Bool("isLOP") || (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday && !off.Contains(d)));
                return store.CodeTitle(request.Guid("duration").GetValueOrDefault())?.EndsWith("Half") == true ? days / 2f : days;
            }));

            // ?currentLocation ⟨Leaves⟩: refused when the dates are reversed, no day counts or
            // another live leave of the employee overlaps.
            routes.MapPost("Register/ValidateLeave", async (HttpRequest request) =>
            {
                var leave = await request.Body<Leaves>();
                return store.Reply(() => leave.ToDate.Date < leave.FromDate.Date ? new ModelStateResponse(false, "To Date should not be before From Date")
                    : leave.Days <= 0 ? new ModelStateResponse(false, "There are no working days between the selected dates")
                    : store.Leaves.Any(l => l.EmployeeId == leave.EmployeeId && l.LeavesId != leave.LeavesId && Live(store, l.Approved) && l.FromDate.Date <= leave.ToDate.Date && leave.FromDate.Date <= l.ToDate.Date)
                        ? new ModelStateResponse(false, "A leave is already applied for the selected dates")
                    : new ModelStateResponse(true, null));
            });

            // ⟨CompOff⟩: refused when the dates are reversed or another live comp-off of the
            // employee overlaps.
            routes.MapPost("Register/ValidateComp", async (HttpRequest request) =>
            {
                var compOff = await request.Body<CompOff>();
                return store.Reply(() => compOff.ToDate.Date < compOff.FromDate.Date ? new ModelStateResponse(false, "To Date should not be before From Date")
                    : store.CompOffs.Any(c => c.EmployeeId == compOff.EmployeeId && c.CompOffId != compOff.CompOffId && Live(store, c.Approved) && c.FromDate.Date <= compOff.ToDate.Date && compOff.FromDate.Date <= c.ToDate.Date)
                        ? new ModelStateResponse(false, "A CompOff is already applied for the selected dates")
                    : new ModelStateResponse(true, null));
            });

            routes.MapPost("Register/AddLeave", async (HttpRequest request) =>
            {
                var leave = await request.Body<Leaves>();
                return store.Reply(() =>
                {
                    leave.LeavesId = Store.NextId(store.Leaves, l => l.LeavesId);
                    store.Leaves.Add(leave);
                    return new SingleCommandResponse(true, leave.LeavesId);
                });
            });

            // ⟨Leaves⟩: replaces the stored leave of that id.
            routes.MapPut("Register/SaveLeave", async (HttpRequest request) =>
            {
                var leave = await request.Body<Leaves>();
                return store.Reply(() =>
                {
                    var index = store.Leaves.FindIndex(l => l.LeavesId == leave.LeavesId);
                    if (index >= 0)
                        store.Leaves[index] = leave;
                    return new SingleCommandResponse(index >= 0, leave.LeavesId);
                });
            });

            // ⟨CompOff⟩: stored with the days of its dates.
            routes.MapPost("Register/AddCompOff", async (HttpRequest request) =>
            {
                var compOff = await request.Body<CompOff>();
                return store.Reply(() =>
                {
                    compOff.CompOffId = Store.NextId(store.CompOffs, c => c.CompOffId);
                    compOff.Days = (compOff.ToDate.Date - compOff.FromDate.Date).Days + 1;
                    store.CompOffs.Add(compOff);
                    return new SingleCommandResponse(true, compOff.CompOffId);
                });
            });

            // ⟨CompOff⟩: replaces the stored comp-off of that id, with the days of its dates.
            routes.MapPut("Register/SaveCompOff", async (HttpRequest request) =>
            {
                var compOff = await request.Body<CompOff>();
                return store.Reply(() =>
                {
                    var index = store.CompOffs.FindIndex(c => c.CompOffId == compOff.CompOffId);
                    compOff.Days = (compOff.ToDate.Date - compOff.FromDate.Date).Days + 1;
                    if (index >= 0)
                        store.CompOffs[index] = compOff;
                    return new SingleCommandResponse(index >= 0, compOff.CompOffId);
                });
            });

            // ?ccMaildIds&isEdited&isCancelled&isApply ⟨Leaves⟩ / ⟨CompOff⟩: recorded, not sent.
            foreach (var route in new[] { "Register/LeaveEmailTrigger", "Register/CompEmailTrigger" })
                routes.MapPost(route, async (HttpRequest request) =>
                {
                    var body = await request.Body();
                    return store.Reply(() =>
                    {
                        store.RecordMail(request, body);
                        return true;
                    });
                });
        }

        /// <summary>
        /// The dashboard row with Taken (the days of the approved leaves of its type and year) and
        /// Balance (entitlement, carry-forward and adjustments less Taken, at least 0) computed; a
        /// comp-off row's entitlement is the days of the employee's approved comp-offs that year.
        /// </summary>
        public static DashBoard Figures(Store store, DashBoard board)
        {
            if (store.CodeTitle(board.Type) == "Compensatory Off")
                board.Entitlement = store.CompOffs.Where(c => c.EmployeeId == board.EmployeeId && c.Approved == store.Status("Approved") && c.FromDate.Year == board.Year).Sum(c => c.Days);
            board.Taken = store.Leaves.Where(l => l.EmployeeId == board.EmployeeId && l.LeaveType == board.Type && l.Approved == store.Status("Approved") && l.FromDate.Year == board.Year).Sum(l => l.Days);
            board.Balance = Math.Max(board.Entitlement + board.CarryForward + board.Adjustments - board.Taken, 0);
            return board;
        }

        /// <summary>
        /// Not cancelled or rejected.
        /// </summary>
        private static bool Live(Store store, Guid status)
        {
            return status != store.Status("Cancelled") && status != store.Status("Rejected");
        }

        /// <summary>
        /// The first day of a "Month" code's month in that year.
        /// </summary>
        private static DateTime MonthOf(Store store, Guid month, int year)
        {
            return new DateTime(year, Math.Max(Store.MonthNumber(store.CodeTitle(month)), 1), 1);
        }

        /// <summary>
        /// A DateTime query value as RestSharp writes it (in the culture of the app).
        /// </summary>
        private static DateTime Date(HttpRequest request, string name)
        {
            return DateTime.TryParse(request.Text(name), CultureInfo.CurrentCulture, DateTimeStyles.None, out var date) ? date.Date
                : DateTime.Parse(request.Text(name), CultureInfo.InvariantCulture).Date;
        }
    }
}
