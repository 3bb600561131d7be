/*
 * Stores a conference room booking: its date, times, subject, the invitees and the booking
 * employee. Project, status and booking type each appear twice, once as a Guid and once as a Code
 * navigation.
 */
using System;

namespace Portal.Microservices.Register.Core.Models
{
    public class ConferenceBooking : Portal.Shared.Core.Models.BaseEntity
    {
        /// <summary>
        /// The key is named ConferenceId, not ConferenceBookingId, and the _EntityId override below
        /// uses it.
        /// </summary>
        public int ConferenceId { get; set; }
        public Guid TypeCodeId { get; set; }
        public DateTime Date { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Duration is a float stored alongside StartTime and EndTime, and this class does not
        /// compute it from them.
        /// </summary>
        public float Duration { get; set; }
        public int EmployeeId { get; set; }
        public Guid Project { get; set; }
        /// <summary>
        /// Invitees is a single string, not a collection, so several invitees must share one value.
        /// </summary>
        public string Invitees { get; set; }
        public Guid Status { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// Three Code navigations sit on one class; each pairs with a Guid field above.
        /// </summary>
        public virtual Portal.Shared.Core.Models.Code StatusTypeCode { get; set; } // from code indicates Status
        public virtual Portal.Shared.Core.Models.Code ProjectTypeCode { get; set; } // from code indicates Project
        public virtual Portal.Shared.Core.Models.Code ConferenceTypeCode { get; set; } // from code indicates Type COnference
        /// <summary>
        /// Maps the base class's _EntityId to ConferenceId.
        /// </summary>
        protected override int _EntityId
        {
            get => ConferenceId;
            set => ConferenceId = value;
        }
    }
}
