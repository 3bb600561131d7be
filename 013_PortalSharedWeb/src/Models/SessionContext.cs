/*
 * Plain mutable implementation of ISessionContext; PortalSettingsMiddleware fills one per request
 * from IUserInfo and stores it under HttpContext.Items["SessionContext"].
 */
using System.Collections.Generic;
using Portal.Shared.Web.Interfaces;

namespace Portal.Shared.Web.Models
{
    public class SessionContext : ISessionContext
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Location { get; set; }
        public int ReportingManager { get; set; }
        public Dictionary<string, object> UserData { get; set; }
    }
}
