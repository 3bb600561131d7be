/*
 * Times the rest of the request pipeline with a Stopwatch exposed in HttpContext.Items under
 * "Stopwatch".
 */
namespace Portal.Shared.Web.Middleware
{

    using System.Threading.Tasks;
    using System.Diagnostics;
    using Microsoft.AspNetCore.Http;

    public class StopwatchMiddleware
    {
        private readonly RequestDelegate _next;

        public StopwatchMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        public async Task Invoke(HttpContext context)
        {
            var stopwatch = new Stopwatch();
            // Stored before starting, so downstream components can read the running instance.
            context.Items["Stopwatch"] = stopwatch;

            stopwatch.Start();
            await _next.Invoke(context);
            stopwatch.Stop();
        }
    }
}
