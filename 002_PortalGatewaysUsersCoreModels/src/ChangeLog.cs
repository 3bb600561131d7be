using System;

namespace Portal.Gateways.Users.Core.Models
{
    /// <summary>
    /// One changed property of an edited record, as the update and delete mails list it.
    /// </summary>
    public class ChangeLog
    {
        public DateTime DateChanged { get; set; }
        public string ClassName { get; set; }
        public string PropertyName { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
    }
}
