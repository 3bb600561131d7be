// The stand-in of the users gateway server (the real one is not in this code base): the
// Accounts controller.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Gateway.Routes
{
    /// <summary>
    /// Accounts/*: sign-in checks the seeded user's password.
    /// </summary>
    public static class AccountsRoutes
    {
        public static void Map(IEndpointRouteBuilder routes, Store store)
        {
            // ⟨form: userName, password⟩ A bare true/false: whether a user of that user name (or
            // e-mail) has that password.
            routes.MapPost("Accounts/CheckUserWithUserIdPassword", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                return store.Reply(() =>
                    store.Users.Exists(u => (string.Equals(u.User.UserName, form["userName"], StringComparison.OrdinalIgnoreCase)
                            || string.Equals(u.User.Email, form["userName"], StringComparison.OrdinalIgnoreCase))
                        && u.Password == form["password"]));
            });
        }
    }
}
