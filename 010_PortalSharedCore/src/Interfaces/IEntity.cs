using System;

namespace Portal.Shared.Core.Interfaces
{
    /// <summary>
    /// An int-keyed Portal Entity object
    /// </summary>
    public interface IEntity : IEntity<int>
    {
    }

    /// <summary>
    /// Identifies a Portal Entity object
    /// </summary>
    public interface IEntity<TKey> where TKey : IEquatable<TKey>
    {
        /// <summary>
        /// The key that the state helpers use to decide between Added and Modified.
        /// </summary>
        TKey EntityId { get; set; }
        /// <summary>
        /// The audit fields are filled in by PopulateMetadata when the state is Added or Modified.
        /// </summary>
        DateTime Created { get; set; }
        string CreatedBy { get; set; }
        DateTime Modified { get; set; }
        string ModifiedBy { get; set; }
    }
}
