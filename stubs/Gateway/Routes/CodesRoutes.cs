// The stand-in of the users gateway server (the real one is not in this code base): the Codes
// controller.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Portal.Shared.Core.Models;

namespace Gateway.Routes
{
    /// <summary>
    /// Codes/*: lookups as the portal's codes service makes them (active codes only).
    /// </summary>
    public static class CodesRoutes
    {
        public static void Map(IEndpointRouteBuilder routes, Store store)
        {
            routes.MapGet("Codes/GetAll", () => store.Reply(() => store.Codes.Where(c => c.Active).ToList()));

            routes.MapGet("Codes/GetAllCategories", () => store.Reply(() => store.Codes
                .GroupBy(c => c.Category)
                .Select(g => new Summary { Name = g.Key, Count = g.Count() })
                .OrderBy(s => s.Name).ToList()));

            // categories=a&categories=b; exact names; none asked, none given.
            routes.MapGet("Codes/GetByCategories", (HttpRequest request) => store.Reply(() =>
            {
                var categories = request.Texts("categories");
                return categories.Length == 0 ? new List<Code>() : store.CodesOf(categories);
            }));

            // Any case, surrounding spaces ignored; by order, then title.
            routes.MapGet("Codes/GetByCategory/{name}", (string name) => store.Reply(() => store.Codes
                .Where(c => c.Active && string.Equals(c.Category.Trim(), name.Trim(), StringComparison.OrdinalIgnoreCase))
                .OrderBy(c => c.Order).ThenBy(c => c.Title).ToList()));

            // Never null: an unknown id (Guid.Empty too) gives an empty code of that id.
            routes.MapGet("Codes/GetById", (HttpRequest request) => store.Reply(() =>
            {
                var id = request.Guid("id").GetValueOrDefault();
                return store.Codes.FirstOrDefault(c => c.CodeId == id) ?? new Code { CodeId = id };
            }));
        }
    }
}
