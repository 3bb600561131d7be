// The stand-in of the users gateway server (the real one is not in this code base): the
// Employees controller's reads.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Portal.Gateways.Users.Core.Models;

namespace Gateway.Routes
{
    /// <summary>
    /// Employees/*: employees with their children, reportees and profile details.
    /// </summary>
    public static class EmployeesRoutes
    {
        public static void Map(IEndpointRouteBuilder routes, Store store)
        {
            // The employee, or null.
            routes.MapGet("Employees/GetEmployeesById/{id:int}", (int id) => store.Reply(() => store.Employee(id)));

            routes.MapGet("Employees/GetAllEmployees", () => store.Reply(() => store.Employees));

            // ?empid ⟨FiltersModel⟩: the active employees reporting to empid, narrowed by the
            // filter's Query (a part of the name); Employees is their first page.
            routes.MapPost("Employees/MyReportees", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                var managerId = request.Int("empid");
                return store.Reply(() =>
                {
                    var reportees = store.ReporteesOf(managerId)
                        .Where(e => string.IsNullOrEmpty(filter.Query) || Store.FullName(e).IndexOf(filter.Query, StringComparison.OrdinalIgnoreCase) >= 0)
                        .OrderBy(e => e.FirstName).ThenBy(e => e.LastName).ToList();
                    return new EmployeesViewModel
                    {
                        BaseEmployees = reportees,
                        Employees = Store.Page(reportees, 1, 10),
                        Codes = store.CodesOf("Designation", "Gender", "ProfileImage"),
                        IsManager = reportees.Count > 0,
                        Manager = Store.FullName(store.Employee(managerId)),
                        FiltersModel = filter,
                        isTeam = true
                    };
                });
            });

            // ?managerId&empId: the employee's profile with its manager, project managers,
            // passports and every active code the profile pages look up.
            routes.MapGet("Employees/GetEmployeesDetails", (HttpRequest request) => store.Reply(() =>
            {
                var employee = store.Employee(request.Int("empId"));
                if (employee == null)
                    return null;
                var managerId = request.Int("managerId");
                var manager = store.Employee(managerId != 0 ? managerId : employee.EmployeesOrganization.ReportingManager);
                var reportees = store.ReporteesOf(employee.EmployeeId);
                return new EmployeesViewModel
                {
                    Employee = employee,
                    ReportingManagerDetails = manager,
                    Manager = Store.FullName(manager),
                    ProjectManagerDetails = store.Employees.Where(e => employee.ProjectAssignation.Any(a => a.Projects != null && a.Projects.Manager == e.EmployeeId)).ToList(),
                    Passport = employee.EmployeesPassport,
                    Codes = store.CodesOf(),
                    BaseEmployees = reportees,
                    IsManager = reportees.Count > 0
                };
            }));
        }
    }
}
