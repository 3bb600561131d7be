/*
 * On every request this middleware stores a fresh BuildInfo, built from the assembly given at
 * registration, under HttpContext.Items["BuildInfo"] and then passes control on. AddBuildInfo
 * registers it. PortalSettingsMiddleware only adds database details when this item is present, so
 * AddBuildInfo must be placed earlier in the pipeline.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Portal.Shared.Web.Models;

namespace Portal.Shared.Web.Middleware
{
    public class BuildInfoMiddleware
    {
        private readonly RequestDelegate _next;
        private readonly Assembly _assembly;

        public BuildInfoMiddleware(
            RequestDelegate next,
            Assembly assembly)
        {
            _next = next;
            _assembly = assembly;
        }

        public async Task Invoke(HttpContext context)
        {
            context.Items["BuildInfo"] = new BuildInfo(_assembly)
            {
                ApplicationHost = Environment.MachineName.ToLower()
            };

            // Call the next delegate/middleware in the pipeline
            await _next(context);
        }
    }

    public static class BuildInfoMiddlewareExtension
    {
        public static IApplicationBuilder AddBuildInfo(
            this IApplicationBuilder app,
            Assembly assembly)
        {
            // UseMiddleware hands the assembly to the constructor as the argument after the
            // RequestDelegate.
            app.UseMiddleware<BuildInfoMiddleware>(assembly);
            return app;
        }
    }
}
