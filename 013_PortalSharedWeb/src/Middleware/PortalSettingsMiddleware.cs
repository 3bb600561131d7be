/*
 * First, if an earlier middleware stored a BuildInfo item, this middleware adds database details
 * to it from the "DefaultConnection" connection string. It then builds a SessionContext from
 * IUserInfo, stores it under HttpContext.Items["SessionContext"], and calls the next delegate. The
 * BuildInfo object is changed in place, so later readers of the item see the database fields.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Portal.Shared.Web.Interfaces;
using Portal.Shared.Web.Models;

namespace Portal.Shared.Web.Middleware
{
    public class PortalSettingsMiddleware
    {
        private readonly RequestDelegate _next;
        private readonly IConfiguration _iConfiguration;
        private readonly IUserInfo _userInfo;

        public PortalSettingsMiddleware(
            RequestDelegate next,
            IConfiguration iConfiguration,
            IUserInfo userInfo)
        {
            _next = next;
            _iConfiguration = iConfiguration;
            _userInfo = userInfo;
        }

        public async Task Invoke(HttpContext context)
        {
            // BuildInfo
            if (context.Items.ContainsKey("BuildInfo"))
            {
                // get build info from context
                var bi = (BuildInfo) context.Items["BuildInfo"];

                // load database information
                var connectionStrings = _iConfiguration.GetSection("ConnectionStrings");
                // This runs on every request and overwrites the database fields each time. A
                // missing DefaultConnection passes null, and LoadDatabaseInfo only logs the
                // resulting exception.
                bi.LoadDatabaseInfo(connectionStrings["DefaultConnection"]);
            }

            // The item is set only after all five values are ready, with the synchronous getters
            // running before GetUserData is awaited.
            context.Items["SessionContext"] = new SessionContext
            {
                UserId = _userInfo.GetUserId(context),
                UserName = _userInfo.GetUserName(context),
                Location = _userInfo.GetLocation(context),
                ReportingManager = _userInfo.GetReportingManager(context),
                UserData = await _userInfo.GetUserData(context)
            };

            // Call the next delegate/middleware in the pipeline
            await _next(context);
        }
    }

    public static class PortalSettingsMiddlewareExtensions
    {
        public static IApplicationBuilder AddPortalSettingsMiddleware(
            this IApplicationBuilder app,
            IConfiguration iConfiguration)
        {
            // Only IConfiguration is passed explicitly, so IUserInfo has to be registered in the
            // service container for the middleware to be built.
            app.UseMiddleware<PortalSettingsMiddleware>(iConfiguration);
            return app;
        }
    }
}
