namespace Portal.Shared.Core.Models
{
    using System;

    using Portal.Shared.Core.Interfaces;

    public abstract class BaseTemporalEntity : BaseTemporalEntity<int>
    {
    }

    /// <summary>
    /// The base temporal model are models that have a temporal period of effectivity.
    /// </summary>
    public abstract class BaseTemporalEntity<TKey> : BaseEntity<TKey>
            , ITemporal
        where TKey : IEquatable<TKey>
    {
        /// <summary>
        /// Both bounds may be null, and nothing in this class checks that Effective precedes
        /// Expiration.
        /// </summary>
        public DateTime? Effective { get; set; }

        public DateTime? Expiration { get; set; }
    }
}
