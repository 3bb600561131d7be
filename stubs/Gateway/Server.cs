// The stand-in of the users gateway server (the real one is not in this code base): builds the
// web app over the in-memory store and maps every route class under the "users/" prefix.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Gateway
{
    /// <summary>
    /// Builds the gateway stand-in. Routes come from every static class of this assembly with a
    /// public static Map(IEndpointRouteBuilder, Store), so a new controller file needs no change
    /// here.
    /// </summary>
    public static class Server
    {
        /// <summary>
        /// The path prefix of the app's setting Gateways:users.
        /// </summary>
        public const string Prefix = "/users";

        /// <summary>
        /// The app bound to url (port 0 picks a free one: read app.Urls after start), its store
        /// loaded from seedPath, by default seed.json beside the assembly. The store is a service.
        /// </summary>
        public static WebApplication Build(string url, string seedPath = null)
        {
            var store = Store.Load(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            // The seed's media get this server's address as the first request finds it.
            app.Use((context, next) => { store.Locate(context.Request); return next(); });
            var users = app.MapGroup(Prefix);
            var maps = typeof(Server).Assembly.GetTypes()
                .Select(t => t.GetMethod("Map", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IEndpointRouteBuilder), typeof(Store) }, null))
                .Where(m => m != null);
            foreach (var map in maps)
                map.Invoke(null, new object[] { users, store });
            return app;
        }
    }
}
