using Portal.Shared.Core.Enums;

namespace Portal.Shared.Core.Interfaces
{
    /// <summary>
    /// Identifies an Object that can maintain it's state and is capable of CRUD operations via Change
    /// Tracking in order to ensure mimimal database calls.
    /// </summary>
    public interface IStateful
    {
        /// <summary>
        /// Read and written by IStatefulHelpers while it walks an object graph.
        /// </summary>
        ObjectState ObjectState { get; set; }
    }
}
