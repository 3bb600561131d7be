// The stand-in of the users gateway server (the real one is not in this code base): the Users
// controller.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Gateway.Routes
{
    /// <summary>
    /// Users/*: the users of the store.
    /// </summary>
    public static class UsersRoutes
    {
        public static void Map(IEndpointRouteBuilder routes, Store store)
        {
            // The user of that e-mail, or null.
            routes.MapGet("Users/GetByEmail", (HttpRequest request) => store.Reply(() => store.Users
                .Where(u => string.Equals(u.User.Email, request.Text("email"), StringComparison.OrdinalIgnoreCase))
                .Select(u => u.User).FirstOrDefault()));
        }
    }
}
