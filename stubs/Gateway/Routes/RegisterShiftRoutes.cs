// The stand-in of the users gateway server (the real one is not in this code base): the
// Register controller's attendance, shift, shift-swap and timesheet-entry routes of the register
// jobs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Responses;
using Portal.Shared.Domain.PagedList;

namespace Gateway.Routes
{
    /// <summary>
    /// Register/*: an employee's attendance, shifts and shift swaps (list, validate, add, save,
    /// mail), and the week of timesheet entries (read, save, submit).
    /// </summary>
    public static class RegisterShiftRoutes
    {
        public static void Map(IEndpointRouteBuilder routes, Store store)
        {
            // ?page&pageSize&empId ⟨FiltersModel⟩: the employee's attendance, latest first.
            routes.MapPost("Register/Attendance", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                var employeeId = request.Int("empId");
                return store.Reply(() => new AttendanceViewModel
                {
                    attendanceList = Store.Page(Store.Filter(store.Attendances.Where(a => a.EmployeeId == employeeId), filter, a => a.Date, a => a.Approved)
                        .OrderByDescending(a => a.Date).ThenBy(a => a.AttendanceId), request.Int("page", 1), request.Int("pageSize")),
                    Codes = store.CodesOf("ApprovalStatus", "Duration"),
                    FiltersModel = filter,
                    Employee = store.Employee(employeeId)
                });
            });

            // ?page&pageSize&empId ⟨FiltersModel⟩: the employee's shifts, latest first.
            routes.MapPost("Register/Shift", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                var employeeId = request.Int("empId");
                return store.Reply(() => new ShiftViewModel
                {
                    Shifts = Store.Page(Store.Filter(store.Shifts.Where(s => s.EmployeeId == employeeId), filter, s => s.Date, s => s.Approved, s => s.ProjectCode)
                        .OrderByDescending(s => s.Date).ThenBy(s => s.ShiftId), request.Int("page", 1), request.Int("pageSize")),
                    Codes = store.CodesOf("ApprovalStatus", "Project Assignation", "Shift"),
                    FiltersModel = filter,
                    EmployeeId = employeeId
                });
            });

            // ?page&pageSize&empId ⟨FiltersModel⟩: the employee's swap requests, latest first, with
            // the two shifts and the people each one names.
            routes.MapPost("Register/ShiftSwap", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                var employeeId = request.Int("empId");
                return store.Reply(() =>
                {
                    var swaps = Store.Page(Store.Filter(store.ShiftSwaps.Where(s => s.EmployeeId == employeeId), filter, s => s.Date, s => s.Approved, s => s.ProjectCode)
                        .OrderByDescending(s => s.Date).ThenBy(s => s.ShiftSwapId), request.Int("page", 1), request.Int("pageSize"));
                    var shifts = store.Shifts.Where(s => swaps.Any(w => w.ShiftId == s.ShiftId || w.SwapId == s.ShiftId)).ToList();
                    var people = swaps.SelectMany(s => new[] { s.EmployeeId, s.ShiftSwapPerson, s.ReportingManager, s.ApprovedBy }).ToList();
                    return new ShiftViewModel
                    {
                        ShiftSwaps = swaps,
                        Shifts = new PagedList<Shift>(shifts, 1, Math.Max(shifts.Count, 1)),
                        BaseEmployees = store.Employees.Where(e => people.Contains(e.EmployeeId)).ToList(),
                        Codes = store.CodesOf("ApprovalStatus", "Project Assignation", "Shift", "ProfileImage"),
                        FiltersModel = filter,
                        EmployeeId = employeeId
                    };
                });
            });

            routes.MapGet("Register/GetShiftSwapById/{employeeId:int}", (int employeeId) => store.Reply(() =>
                store.ShiftSwaps.Where(s => s.EmployeeId == employeeId).OrderByDescending(s => s.Date).ToList()));

            // ⟨ShiftSwap⟩: the shift given away must be the employee's on Date, the one taken the
            // partner's on SwapTo, and no other open request may give the same shift away.
            routes.MapPost("Register/ValidateShiftSwap", async (HttpRequest request) =>
            {
                var swap = await request.Body<ShiftSwap>();
                return store.Reply(() =>
                {
                    if (!store.Shifts.Any(s => s.ShiftId == swap.ShiftId && s.EmployeeId == swap.EmployeeId && s.Date.Date == swap.Date.Date))
                        return new ModelStateResponse(false, "You have no shift on " + swap.Date.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture));
                    if (swap.ShiftSwapPerson == swap.EmployeeId
                        || !store.Shifts.Any(s => s.ShiftId == swap.SwapId && s.EmployeeId == swap.ShiftSwapPerson && s.Date.Date == swap.SwapTo.Date))
                        return new ModelStateResponse(false, (Store.FullName(store.Employee(swap.ShiftSwapPerson)) ?? "The employee") + " has no shift on "
                            + swap.SwapTo.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture));
                    var open = new[] { store.Status("Pending"), store.Status("Approved"), store.Status("CancelRequested") };
                    if (store.ShiftSwaps.Any(s => s.ShiftSwapId != swap.ShiftSwapId && s.ShiftId == swap.ShiftId && open.Contains(s.Approved)))
                        return new ModelStateResponse(false, "A swap of this shift is already requested");
                    return new ModelStateResponse(true, null);
                });
            });

            routes.MapPost("Register/AddShiftSwap", async (HttpRequest request) =>
            {
                var swap = await request.Body<ShiftSwap>();
                return store.Reply(() =>
                {
                    swap.ShiftSwapId = Store.NextId(store.ShiftSwaps, s => s.ShiftSwapId);
                    store.ShiftSwaps.Add(swap);
                    return new SingleCommandResponse(true, swap.ShiftSwapId);
                });
            });

            // ⟨ShiftSwap⟩: replaces the stored request of that id.
            routes.MapPut("Register/SaveShiftSwap", async (HttpRequest request) =>
            {
                var swap = await request.Body<ShiftSwap>();
                return store.Reply(() =>
                {
                    var index = store.ShiftSwaps.FindIndex(s => s.ShiftSwapId == swap.ShiftSwapId);
                    if (index < 0)
                        return new SingleCommandResponse(false, 0);
                    store.ShiftSwaps[index] = swap;
                    return new SingleCommandResponse(true, swap.ShiftSwapId);
                });
            });

            // ?ccMaildIds&isEdited&isCancelled&isApply ⟨ShiftSwap⟩: recorded, not sent.
            routes.MapPost("Register/ShiftSwapEmailTrigger", async (HttpRequest request) =>
            {
                var body = await request.Body();
                return store.Reply(() =>
                {
                    store.RecordMail(request, body);
                    return null;
                });
            });

            // ?selectedDate (MM/dd/yyyy)&projectCode&currentLocation&empId&pageSize: the week
            // (Monday to Sunday) of the date on the project.
            routes.MapGet("Register/GetTimeSheetDates", (HttpRequest request) => store.Reply(() =>
                Week(store, DateTime.ParseExact(request.Text("selectedDate"), "MM/dd/yyyy", CultureInfo.InvariantCulture),
                    request.Guid("projectCode").GetValueOrDefault(), request.Text("currentLocation"), request.Int("empId"))));

            // ?projectcode&submit&currentLocation&empId&pageSize&WeekendDate (as RestSharp writes it)&mailApproval&ccMaildIds
            // ⟨List<TimeSheets>⟩: stores the hours of the week's open days (a zero removes a day);
            // submit sends the week's entries for approval (and the mail when mailApproval).
            routes.MapPost("Register/ApplyTimeSheet", async (HttpRequest request) =>
            {
                var body = await request.Body();
                var entries = Newtonsoft.Json.JsonConvert.DeserializeObject<List<TimeSheets>>(body) ?? new List<TimeSheets>();
                return store.Reply(() =>
                {
                    var employee = store.Employee(request.Int("empId"));
                    var project = request.Guid("projectcode").GetValueOrDefault();
                    var weekend = DateTime.Parse(request.Text("WeekendDate"), CultureInfo.CurrentCulture).Date;
                    var location = request.Text("currentLocation");
                    var open = Week(store, weekend, project, location, employee.EmployeeId).Where(d => d.Enable).Select(d => DateTime.Parse(d.Date, CultureInfo.InvariantCulture)).ToList();
                    foreach (var entry in entries.Where(e => open.Contains(e.Date.Date)))
                    {
                        var row = store.TimeSheets.FirstOrDefault(t => t.EmployeeId == employee.EmployeeId && t.ProjectCode == project && t.Date.Date == entry.Date.Date);
                        if (row == null && entry.Hours > 0)
                            store.TimeSheets.Add(row = new TimeSheets
                            {
                                TimeSheetId = Store.NextId(store.TimeSheets, t => t.TimeSheetId),
                                EmployeeId = employee.EmployeeId,
                                ReportingManager = employee.EmployeesOrganization.ReportingManager,
                                WorkLocation = employee.EmployeesOrganization.CurrentWorkingLocation,
                                ProjectCode = project,
                                Date = entry.Date.Date
                            });
                        else if (row != null && entry.Hours <= 0)
                            store.TimeSheets.Remove(row);
                        if (row == null || entry.Hours <= 0)
                            continue;
                        row.Hours = entry.Hours;
                        row.Approved = store.Status("Pending");
                        row.Modified = DateTime.Now;
                    }
                    if (request.Bool("submit"))
                    {
                        store.TimeSheets.Where(t => t.EmployeeId == employee.EmployeeId && t.ProjectCode == project && open.Contains(t.Date.Date))
                            .ToList().ForEach(t => t.Submitted = true);
                        if (request.Bool("mailApproval"))
                            store.RecordMail(request, body);
                    }
                    return Week(store, weekend, project, location, employee.EmployeeId);
                });
            });
        }

        /// <summary>
        /// The seven days of the week of date, Monday first: a day's stored hours, and whether it
        /// can still be changed (not a holiday of the location, not submitted unless rejected).
        /// </summary>
        private static List<TimeSheetDisplayData> Week(Store store, DateTime date, Guid project, string location, int employeeId)
        {
            var monday = date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));
            var holidays = store.HolidaysAt(location);
            return Enumerable.Range(0, 7).Select(i =>
            {
                var day = monday.AddDays(i);
                var row = store.TimeSheets.FirstOrDefault(t => t.EmployeeId == employeeId && t.ProjectCode == project && t.Date.Date == day);
                var holiday = holidays.FirstOrDefault(h => h.Date.Date == day);
                var open = holiday == null && (row == null || !row.Submitted || row.Approved == store.Status("Rejected"));
                return new TimeSheetDisplayData
                {
                    Date = day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    Value = holiday != null ? holiday.Value : row?.Hours.ToString(CultureInfo.InvariantCulture),
                    TimesheetId = row?.TimeSheetId ?? 0,
                    Enable = open,
                    isHalfDay = holiday != null && holiday.isHalfday,
                    eligibleForEdit = open
                };
            }).ToList();
        }
    }
}
