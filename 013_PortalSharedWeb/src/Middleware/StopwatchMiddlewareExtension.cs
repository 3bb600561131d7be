/*
 * Adds StopwatchMiddleware to the pipeline and returns the same builder so registration calls can
 * be chained.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Portal.Shared.Web.Middleware
{
    public static class StopwatchMiddlewareExtension
    {
        public static IApplicationBuilder AddStopwatch(this IApplicationBuilder app)
        {
            app.UseMiddleware<StopwatchMiddleware>();
            return app;
        }
    }
}
