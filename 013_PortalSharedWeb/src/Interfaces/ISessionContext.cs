/*
 * Per-request user details that PortalSettingsMiddleware fills from IUserInfo and stores under the
 * "SessionContext" item.
 */
using System.Collections.Generic;

namespace Portal.Shared.Web.Interfaces
{
    public interface ISessionContext
    {
        int UserId { get; set; }
        string UserName { get; set; }
        string Location { get; set; }
        int ReportingManager { get; set; }
        Dictionary<string, object> UserData { get; set; }
    }
}
