namespace Portal.Shared.Core.Interfaces
{
    /// <summary>
    /// The base Filter interface that defines the primary filter criteria that
    /// is supported in most or all interfaces.
    /// </summary>
    public interface IFilter
    {
        /// <summary>
        /// Free text used to search the grid.
        /// </summary>
        string Query { get; set; }
        /// <summary>
        /// The ORDER BY text, for example "Name ASC".
        /// </summary>
        string Sort { get; set; }
        /// <summary>
        /// Implementations return the filter as a query string.
        /// </summary>
        string ToString();
    }
}
