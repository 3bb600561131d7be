using System;

namespace Portal.Shared.Core.Interfaces
{
    /// <summary>
    /// Identifies Objects that have temporal context and provide
    /// effective dates, logical archiving and versioning
    /// </summary>
    public interface ITemporal
    {
        /// <summary>
        /// Null means there is no range, and ManageEffectiveDates then clears Expiration as well.
        /// </summary>
        DateTime? Effective { get; set; }
        DateTime? Expiration { get; set; }
    }
}
