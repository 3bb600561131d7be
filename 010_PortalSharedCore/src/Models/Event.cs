namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Enums;
    using Portal.Shared.Core.Interfaces;
    using System;

    /// <summary>
    /// Derives from BaseObject rather than BaseEntity, so it has no Created/Modified fields and no
    /// IEntity id.
    /// </summary>
    public class Event : BaseObject
    {
        /// <summary>
        /// Event primary key.
        /// </summary>
        public Guid EventId { get; set; }

        /// <summary>
        /// Event classification.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Event timestamp.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Event data.
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// Event published indicator.
        /// </summary>
        public bool Published { get; set; }
    }
}
