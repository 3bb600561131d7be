/*
 * Before each action runs, the filter copies the route's controller and action names into the
 * per-request HttpContext.Items under "CurrentController" and "CurrentView".
 */
using Microsoft.AspNetCore.Mvc.Filters;

namespace Portal.Shared.Web.Filters
{
    public class CurrentInfoActionFilter : IActionFilter
    {
        public void OnActionExecuting(ActionExecutingContext context)
        {
            context.HttpContext.Items.Add("CurrentController",
                context.ActionDescriptor.RouteValues["controller"]);

            context.HttpContext.Items.Add("CurrentView",
                context.ActionDescriptor.RouteValues["action"]);
        }

        public void OnActionExecuted(ActionExecutedContext context)
        {
        }
    }
}
