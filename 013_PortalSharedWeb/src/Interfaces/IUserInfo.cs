/*
 * Supplies user details from the current HttpContext; PortalSettingsMiddleware calls each method
 * once per request to build a SessionContext, and awaits only GetUserData.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Portal.Shared.Web.Interfaces
{
    public interface IUserInfo
    {
        int GetUserId(HttpContext context);
        string GetUserName(HttpContext context);
        string GetLocation(HttpContext context);
        int GetReportingManager(HttpContext context);
        Task<Dictionary<string, object>> GetUserData(HttpContext context);
    }
}
