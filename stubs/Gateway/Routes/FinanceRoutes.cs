// The stand-in of the users gateway server (the real one is not in this code base): the
// Finance controller's reads.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Portal.Gateways.Users.Core.Models;

namespace Gateway.Routes
{
    /// <summary>
    /// Finance/*: an employee's investment declarations.
    /// </summary>
    public static class FinanceRoutes
    {
        public static void Map(IEndpointRouteBuilder routes, Store store)
        {
            // ?Year&userId: the user's declarations of that year with the codes they use; values
            // stay editable while one is unsubmitted, actuals once values are in.
            routes.MapGet("Finance/EmployeeDeclaration", (HttpRequest request) => store.Reply(() =>
            {
                var year = request.Int("Year", DateTime.Now.Year);
                var userId = request.Int("userId");
                var mine = store.Declarations.Where(d => d.EmployeeId == userId).ToList();
                var declarations = mine.Where(d => d.Year == year).OrderBy(d => d.DeclarationId).ToList();
                var used = declarations.SelectMany(d => new[] { d.Category, d.Status }).ToList();
                return new FinanceViewModel
                {
                    Declarations = declarations,
                    DeclarationMedias = declarations.Where(d => d.Media != null).Select(d => d.Media).ToList(),
                    Codes = store.Codes.Where(c => c.Category == "Declaration" || used.Contains(c.CodeId)).OrderBy(c => c.Category).ThenBy(c => c.Order).ToList(),
                    BaseEmployee = store.Employees.Where(e => e.EmployeeId == userId).ToList(),
                    ValuesEnable = declarations.Any(d => !d.ValueSubmitted),
                    ActualEnable = declarations.Any(d => d.ValueSubmitted && !d.ActualSubmitted),
                    YearList = mine.Select(d => d.Year).Append(year).Distinct().OrderByDescending(y => y).ToList(),
                    FiltersModel = new FiltersModel { Year = year }
                };
            }));
        }
    }
}
