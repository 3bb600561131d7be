// The stand-in of the users gateway server (the real one is not in this code base): the
// Register controller's approvals, a manager's lists and decisions of his reportees' requests.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Responses;

namespace Gateway.Routes
{
    /// <summary>
    /// Register/*: the leaves, comp-offs, shift swaps and timesheets of the reportees of empId
    /// (the manager), those awaiting him first, and his decisions on them.
    /// </summary>
    public static class ApprovalRoutes
    {
        public static void Map(IEndpointRouteBuilder routes, Store store)
        {
            routes.MapGet("Register/GetAllLeave", () => store.Reply(() => store.Leaves));

            routes.MapGet("Register/GetAllCompOff", () => store.Reply(() => store.CompOffs));

            routes.MapGet("Register/GetAllShiftSwap", () => store.Reply(() => store.ShiftSwaps));

            // ?page&pageSize&empId ⟨FiltersModel⟩
            routes.MapPost("Register/LeaveRequest", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                return store.Reply(() =>
                {
                    var team = Team(store, request.Int("empId"));
                    var leaves = Store.Filter(store.Leaves.Where(l => team.Contains(l.EmployeeId)), filter, l => l.FromDate, l => l.Approved, null, l => l.EmployeeId)
                        .OrderByDescending(l => store.AwaitsApproval(l.Approved)).ThenByDescending(l => l.FromDate);
                    return new LeaveViewModel
                    {
                        Leaves = Store.Page(leaves, request.Int("page", 1), request.Int("pageSize")),
                        BaseEmployees = People(store, team),
                        Codes = store.CodesOf("ApprovalStatus", "Duration", "Leave Type"),
                        FiltersModel = filter,
                        Title = "Leave Requests",
                        EmployeeId = request.Int("empId")
                    };
                });
            });

            // ?page&pageSize&empId ⟨FiltersModel⟩
            routes.MapPost("Register/CompOffRequest", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                return store.Reply(() =>
                {
                    var team = Team(store, request.Int("empId"));
                    var compOffs = Store.Filter(store.CompOffs.Where(c => team.Contains(c.EmployeeId)), filter, c => c.FromDate, c => c.Approved, null, c => c.EmployeeId)
                        .OrderByDescending(c => store.AwaitsApproval(c.Approved)).ThenByDescending(c => c.FromDate);
                    return new LeaveViewModel
                    {
                        CompOffs = Store.Page(compOffs, request.Int("page", 1), request.Int("pageSize")),
                        BaseEmployees = People(store, team),
                        Codes = store.CodesOf("ApprovalStatus", "Duration", "Leave Type"),
                        FiltersModel = filter,
                        Title = "CompOff Requests",
                        IsCompOff = true,
                        EmployeeId = request.Int("empId")
                    };
                });
            });

            // ?page&pageSize&empId ⟨FiltersModel⟩: with the shifts swapped and everyone named.
            routes.MapPost("Register/ShiftSwapRequest", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                return store.Reply(() =>
                {
                    var team = Team(store, request.Int("empId"));
                    var swaps = Store.Page(Store.Filter(store.ShiftSwaps.Where(s => team.Contains(s.EmployeeId)), filter, s => s.Date, s => s.Approved, s => s.ProjectCode, s => s.EmployeeId)
                        .OrderByDescending(s => store.AwaitsApproval(s.Approved)).ThenByDescending(s => s.Date), request.Int("page", 1), request.Int("pageSize"));
                    var shifts = store.Shifts.Where(s => swaps.Any(w => w.ShiftId == s.ShiftId || w.SwapId == s.ShiftId)).ToList();
                    return new ShiftViewModel
                    {
                        ShiftSwaps = swaps,
                        Shifts = Store.Page(shifts, 1, Math.Max(shifts.Count, 1)),
                        BaseEmployees = People(store, swaps.SelectMany(s => new[] { s.EmployeeId, s.ShiftSwapPerson, s.ReportingManager, s.ApprovedBy })),
                        Codes = store.CodesOf("ApprovalStatus", "ProfileImage", "Shift"),
                        FiltersModel = filter,
                        EmployeeId = request.Int("empId")
                    };
                });
            });

            // ?approval&empId ⟨Leaves⟩, ⟨CompOff⟩, ⟨ShiftSwap⟩: the decision, the reason given
            // with a rejection kept.
            routes.MapPost("Register/ApproveLeave", async (HttpRequest request) =>
            {
                var leave = await request.Body<Leaves>() ?? new Leaves();
                return store.Reply(() => Decide(store, request, store.Leaves.FirstOrDefault(l => l.LeavesId == leave.LeavesId), l => l.EmployeeId, l => l.Approved,
                    (l, status, managerId) => { l.Approved = status; l.ApprovedBy = managerId; l.ApprovalRemarks = leave.ApprovalRemarks; }, "Leave"));
            });

            routes.MapPost("Register/ApproveCompOff", async (HttpRequest request) =>
            {
                var compOff = await request.Body<CompOff>() ?? new CompOff();
                return store.Reply(() => Decide(store, request, store.CompOffs.FirstOrDefault(c => c.CompOffId == compOff.CompOffId), c => c.EmployeeId, c => c.Approved,
                    (c, status, managerId) => { c.Approved = status; c.ApprovedBy = managerId; c.Remarks = compOff.Remarks; }, "CompOff"));
            });

            routes.MapPost("Register/ApproveShiftSwap", async (HttpRequest request) =>
            {
                var swap = await request.Body<ShiftSwap>() ?? new ShiftSwap();
                return store.Reply(() => Decide(store, request, store.ShiftSwaps.FirstOrDefault(s => s.ShiftSwapId == swap.ShiftSwapId), s => s.EmployeeId, s => s.Approved,
                    (s, status, managerId) => { s.Approved = status; s.ApprovedBy = managerId; s.Remarks = swap.Remarks; }, "ShiftSwap"));
            });

            // ?page&pageSize&empId ⟨FiltersModel⟩: one row per employee, month and project of the
            // submitted timesheets, a row awaiting approval standing for its month.
            routes.MapPost("Register/TimeSheetApproval", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                return store.Reply(() =>
                {
                    var managerId = request.Int("empId");
                    var team = Team(store, managerId);
                    var pending = store.Status("Pending");
                    var months = Store.Filter(store.TimeSheets.Where(t => team.Contains(t.EmployeeId) && t.Submitted), filter, t => t.Date, t => t.Approved, t => t.ProjectCode, t => t.EmployeeId)
                        .GroupBy(t => new { t.EmployeeId, t.Date.Year, t.Date.Month, t.ProjectCode })
                        .Select(g => g.OrderByDescending(t => t.Approved == pending).ThenBy(t => t.Date).First())
                        .OrderByDescending(t => t.Approved == pending).ThenByDescending(t => t.Date.Year).ThenByDescending(t => t.Date.Month).ThenBy(t => t.EmployeeId);
                    return new TimeSheetViewModel
                    {
                        TimeSheets = Store.Page(months, request.Int("page", 1), request.Int("pageSize")),
                        BaseEmployees = People(store, team.Append(managerId)),
                        Codes = store.CodesOf("ApprovalStatus", "ProfileImage", "Project Assignation"),
                        FiltersModel = filter
                    };
                });
            });

            // ?month&projectCode&page&year&pageSize&empId&UserId: the submitted timesheets of
            // empId, a reportee of UserId, in that month and project, by date.
            routes.MapGet("Register/TimeSheetEvent", (HttpRequest request) => store.Reply(() =>
            {
                var employeeId = request.Int("empId");
                var mine = Team(store, request.Int("UserId")).Contains(employeeId);
                var rows = store.TimeSheets.Where(t => mine && t.EmployeeId == employeeId && t.Submitted
                    && t.Date.Month == request.Int("month") && t.Date.Year == request.Int("year") && t.ProjectCode == request.Guid("projectCode"))
                    .OrderBy(t => t.Date).ThenBy(t => t.TimeSheetId);
                return new TimeSheetViewModel
                {
                    TimeSheets = Store.Page(rows, request.Int("page", 1), request.Int("pageSize")),
                    BaseEmployees = People(store, new[] { employeeId }),
                    Codes = store.CodesOf("ApprovalStatus", "ProfileImage", "Project Assignation")
                };
            }));

            // ?timesheetId&Approved&employId&UserId&mailApproval&ccMaildIds&remarks&timeIds…: the
            // submitted timesheets of employId (a reportee of UserId) among timesheetId and
            // timeIds become Approved or Rejected; the month they are in.
            routes.MapGet("Register/ApproveTimeSheet", (HttpRequest request) => store.Reply(() =>
            {
                var managerId = request.Int("UserId");
                var employeeId = request.Int("employId");
                var ids = request.Texts("timeIds").Append(request.Text("timesheetId")).Select(t => int.TryParse(t, out var id) ? id : 0).ToList();
                var mine = Team(store, managerId).Contains(employeeId);
                var rows = store.TimeSheets.Where(t => mine && ids.Contains(t.TimeSheetId) && t.EmployeeId == employeeId && t.Submitted).ToList();
                foreach (var row in rows)
                {
                    row.Approved = store.Status(request.Bool("Approved") ? "Approved" : "Rejected");
                    row.ApprovedBy = managerId;
                    row.Remarks = request.Text("remarks") ?? row.Remarks;
                }
                if (rows.Count > 0 && request.Bool("mailApproval"))
                    store.RecordMail(request, JsonConvert.SerializeObject(rows));
                var first = rows.FirstOrDefault();
                return first == null ? null : new ApprovalData { EmployeeId = employeeId, Month = first.Date.Month, Year = first.Date.Year, ProjectCode = first.ProjectCode };
            }));

            // ?managerId: every submitted timesheet of his reportees awaiting approval is approved.
            routes.MapGet("Register/ApproveAllTimeSheet", (HttpRequest request) => store.Reply(() =>
            {
                var managerId = request.Int("managerId");
                var team = Team(store, managerId);
                var rows = store.TimeSheets.Where(t => team.Contains(t.EmployeeId) && t.Submitted && t.Approved == store.Status("Pending")).ToList();
                if (rows.Count == 0)
                    return new ModelStateResponse(false, "No timesheets are awaiting approval");
                rows.ForEach(t => { t.Approved = store.Status("Approved"); t.ApprovedBy = managerId; });
                store.RecordMail(request, JsonConvert.SerializeObject(rows));
                return new ModelStateResponse(true, rows.Count + " timesheets approved");
            }));
        }

        private static List<int> Team(Store store, int managerId)
        {
            return store.ReporteesOf(managerId).Select(e => e.EmployeeId).ToList();
        }

        private static List<BaseEmployee> People(Store store, IEnumerable<int> ids)
        {
            return store.Employees.Where(e => ids.Contains(e.EmployeeId)).ToList();
        }

        /// <summary>
        /// The manager's (empId's) decision (approval) on his reportee's request awaiting him: a
        /// pending one becomes Approved or Rejected, a cancellation asked for Cancelled or
        /// CancelRejected. The mail of the decision is recorded.
        /// </summary>
        private static ModelStateResponse Decide<T>(Store store, HttpRequest request, T row, Func<T, int> employee, Func<T, Guid> status,
            Action<T, Guid, int> decide, string kind)
        {
            var managerId = request.Int("empId");
            if (row == null || !Team(store, managerId).Contains(employee(row)))
                return new ModelStateResponse(false, kind + " request not found among your team's");
            if (!store.AwaitsApproval(status(row)))
                return new ModelStateResponse(false, kind + " request is " + store.CodeTitle(status(row)) + ", not awaiting approval");
            var approve = request.Bool("approval");
            var cancel = status(row) == store.Status("CancelRequested");
            decide(row, store.Status(cancel ? (approve ? "Cancelled" : "CancelRejected") : (approve ? "Approved" : "Rejected")), managerId);
            store.RecordMail(request, JsonConvert.SerializeObject(row));
            return new ModelStateResponse(true, kind + (approve ? " approved" : " rejected"));
        }
    }
}
