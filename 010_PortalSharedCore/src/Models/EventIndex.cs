namespace Portal.Shared.Core.Models
{
    using Portal.Shared.Core.Enums;
    using Portal.Shared.Core.Interfaces;

    using System;

    /// <summary>
    /// Also a BaseObject: no audit fields, and its Guid keys are plain properties rather than
    /// IEntity ids.
    /// </summary>
    public class EventIndex : BaseObject
    {
        /// <summary>
        /// Event index primary key.
        /// </summary>
        public Guid EventIndexId { get; set; }

        /// <summary>
        /// Event primary key.
        /// </summary>
        public Guid EventId { get; set; }

        /// <summary>
        /// Event index name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Event index value.
        /// </summary>
        public string Value { get; set; }
    }
}
