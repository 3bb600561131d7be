// An example of the shared libraries (010-013) as a portal service would use them: the codes
// service (012) over the caller's own context, unit of work and repository (011), then a small
// web app with 013's middleware and managers that answers one request for the codes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Portal.Shared.Core.Enums;
using Portal.Shared.Core.Helpers;
using Portal.Shared.Core.Models;
using Portal.Shared.Data.Interfaces;
using Portal.Shared.Domain.Interfaces;
using Portal.Shared.Web.Extensions;
using Portal.Shared.Web.Interfaces;
using Portal.Shared.Web.Managers;
using Portal.Shared.Web.Middleware;
using Portal.Shared.Web.Models;

namespace SharedLibraries
{
    /// <summary>
    /// The signed-in user as the example's client sends it: "id;name;location;manager".
    /// </summary>
    public class ExampleUserInfo : IUserInfo
    {
        /// <summary>
        /// The header is read and split again on every call. For "7;…;…;2" the id is 7 and the
        /// manager is 2. A missing header yields one empty field, so GetUserId fails to parse and
        /// the other fields fail on their index.
        /// </summary>
        private static string[] User(HttpContext context) => context.Request.Headers["X-Example-User"].ToString().Split(';');
        public int GetUserId(HttpContext context) => int.Parse(User(context)[0]);
        public string GetUserName(HttpContext context) => User(context)[1];
        public string GetLocation(HttpContext context) => User(context)[2];
        public int GetReportingManager(HttpContext context) => int.Parse(User(context)[3]);
        /// <summary>
        /// Only the request path is returned; the /codes handler prints it as
        /// session.UserData["Path"].
        /// </summary>
        public Task<Dictionary<string, object>> GetUserData(HttpContext context) =>
            Task.FromResult(new Dictionary<string, object> { ["Path"] = context.Request.Path.Value });
    }

    public static class Program
    {
        public static async Task Main()
        {
            // Port 0 makes the system choose a free port; the real address is read from app.Urls
            // once the app has started.
            var app = Build("http://127.0.0.1:0");
            // Creates the schema on the singleton connection, so the tables outlive this scope and
            // every later one.
            Use<ExampleContext>(app, context => context.Database.EnsureCreated());

            // Grey is inactive and Sizes is a second category of another type, so category filters
            // and active filters have something to exclude.
            var codes = new List<Code>
            {
                new Code { Type = CodeType.List, Category = "Colors", Title = "Red", Order = 3, Active = true },
                new Code { Type = CodeType.List, Category = "Colors", Title = "Green", Order = 2, Active = true },
                new Code { Type = CodeType.List, Category = "Colors", Title = "Blue", Order = 1, Active = true },
                new Code { Type = CodeType.List, Category = "Colors", Title = "Grey", Order = 4, Active = false },
                new Code { Type = CodeType.EntityType, Category = "Sizes", Title = "Small", Order = 1, Active = true }
            };
            // New codes (empty ids) come out Added, stamped with who adds them.
            codes.ForEach(c => c.SetObjectState<Code, Guid>("admin"));
            // Each Use opens its own scope, so each step gets a fresh context and unit of work and
            // sees the earlier steps only through the database.
            Use<ICodesService>(app, s =>
            {
                var added = s.AddCodes(codes);
                Console.WriteLine(added.Success ? $"added {added.SuccessCount} codes" : "not added: " + string.Join("; ", added.ExceptionDetails));
            });
            Use<ICodesService>(app, s => Print(s.GetAllCategories()));
            Use<ICodesService>(app, s => Console.WriteLine("colors: " + Titles(s.GetByCategory("colors"))));

            Use<ICodesService>(app, s =>
            {
                var green = s.GetByCategoryAndTitle("Colors", "Green");
                green.Title = "Emerald";
                // Save sets the code's state (Modified: its id is known) and stamps it.
                s.Save(green, "editor");
            });
            // Delete takes only the id; no username is passed.
            Use<ICodesService>(app, s => s.Delete(s.GetByCategoryAndTitle("Colors", "Red").CodeId));
            Use<ICodesService>(app, s =>
            {
                var emerald = s.GetByCategoryAndTitle("Colors", "Emerald");
                Console.WriteLine($"saved Green as {emerald.Title} (created by {emerald.CreatedBy}, modified by {emerald.ModifiedBy}); deleted Red");
                Console.WriteLine("all colors: " + Titles(s.GetByCategory("Colors", false)));
            });

            // The app must be started before app.Urls holds the bound address with its chosen
            // port.
            await app.StartAsync();
            using (var client = new HttpClient())
            {
                // The header that ExampleUserInfo splits into id, name, location and manager.
                client.DefaultRequestHeaders.Add("X-Example-User", "7;Meera Nair;Pune;2");
                Console.Write(await client.GetStringAsync(app.Urls.First() + "/codes"));
            }
            await app.StopAsync();
        }

        /// <summary>
        /// The web app on url: the caller's data parts, the libraries' services found in the loaded
        /// Portal.* assemblies, 013's middleware, and GET /codes.
        /// </summary>
        public static WebApplication Build(string url)
        {
            var builder = WebApplication.CreateBuilder();
            // Clearing the log providers leaves only the example's own console output.
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            // PageSize feeds ServiceDependencies and CodesCategory is read by the /codes handler;
            // both live under AppSettings.
            builder.Configuration.AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:DefaultConnection"] = "Data Source=:memory:",
                ["AppSettings:PageSize"] = "10",
                ["AppSettings:CodesCategory"] = "Colors"
            });
            var connection = new SqliteConnection(builder.Configuration.GetConnectionString("DefaultConnection"));
            // An in-memory SQLite database exists only while its connection is open, so one
            // connection is opened here and kept as a singleton for the app's life.
            connection.Open();
            var services = builder.Services;
            services.AddSingleton(connection);
            // Scoped registrations give each request or Use scope one shared context, unit of
            // work, repository and dependency set.
            services.AddScoped<ExampleContext>();
            services.AddScoped<IUnitOfWork, ExampleUnitOfWork>();
            services.AddScoped<IRepository<Code>, CodeRepository>();
            services.AddScoped<IServiceDependencies, ServiceDependencies>();
            services.AddSingleton<IUserInfo, ExampleUserInfo>();
            services.AddMemoryCache();
            // ICodesService, ICacheManager and IAppSettingsManager are not registered above, so
            // this scan has to supply them.
            services.AddServicesFromLoadedAssemblies(ServiceLifetime.Scoped, null);

            var app = builder.Build();
            // The handler reads the Stopwatch, BuildInfo and SessionContext items from
            // context.Items, so these middlewares are added before the endpoint is mapped.
            app.AddStopwatch();
            app.AddBuildInfo(typeof(Program).Assembly);
            app.AddPortalSettingsMiddleware(app.Configuration);
            app.MapGet("/codes", (HttpContext context, ICodesService codes, ICacheManager cache, IAppSettingsManager settings) =>
            {
                var category = settings.Get<string>("CodesCategory");
                // The key is "codes:" plus the category, so with Colors it is "codes:Colors". A
                // list found in the cache is reused for five minutes without calling the service,
                // even if codes change meanwhile.
                var list = cache.GetOrSet("codes:" + category, () => codes.GetByCategory(category), TimeSpan.FromMinutes(5));
                var build = (BuildInfo)context.Items["BuildInfo"];
                var session = (SessionContext)context.Items["SessionContext"];
                var stopwatch = (Stopwatch)context.Items["Stopwatch"];
                return $"GET /codes: {category}: {Titles(list)}\n"
                    + $"  stopwatch: {stopwatch.Elapsed.TotalMilliseconds:0.0} ms so far\n"
                    + $"  build: version {build.ApplicationVersion} on {build.ApplicationHost}, updated {build.ApplicationUpdated:g}, database {build.DatabaseServer}\n"
                    + $"  session: user {session.UserId} {session.UserName} in {session.Location}, reporting to {session.ReportingManager}, path {session.UserData["Path"]}\n";
            });
            return app;
        }

        /// <summary>
        /// Disposing the scope also disposes the scoped context and unit of work that action used.
        /// </summary>
        private static void Use<T>(WebApplication app, Action<T> action)
        {
            using (var scope = app.Services.CreateScope())
                action(scope.ServiceProvider.GetRequiredService<T>());
        }

        /// <summary>
        /// Joins titles with ", " in the order the sequence yields them.
        /// </summary>
        private static string Titles(IEnumerable<Code> codes) => string.Join(", ", codes.Select(c => c.Title));

        /// <summary>
        /// Prints each category as Name (Count), separated by commas.
        /// </summary>
        private static void Print(IEnumerable<Summary> categories) =>
            Console.WriteLine("categories: " + string.Join(", ", categories.Select(c => $"{c.Name} ({c.Count})")));
    }
}
