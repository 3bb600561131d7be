/*
 * Holds the grid search text and ORDER BY string shared by Portal service filters, and renders
 * only the non-default ones as a Query=...&Sort=... string.
 */
using System.Text;
using Portal.Shared.Core.Interfaces;

namespace Portal.Shared.Core.Filters
{
    /// <summary>
    /// The primary Filter for all Portal services
    /// </summary>
    public class PrimaryFilter : IFilter
    {
        internal string DefaultSort = "Name ASC";

        public PrimaryFilter()
        {
            this.Sort = DefaultSort;
        }

        /// <summary>
        /// Grid search text
        /// </summary>
        public string Query
        { get; set; }

        /// <summary>
        /// ORDER BY criteria
        /// </summary>
        public string Sort
        { get; set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            if (!string.IsNullOrEmpty(this.Query))
            {
                if (result.Length > 0) result.Append("&");
                result.Append("Query=" + this.Query);
            }

            // Sort is written only when it differs from the default; e.g. Query "abc" with Sort
            // "Name DESC" gives "Query=abc&Sort=Name DESC", and a new filter gives an empty
            // string.
            if (this.Sort != DefaultSort)
            {
                if (result.Length > 0) result.Append("&");
                result.Append("Sort=" + this.Sort);
            }

            return result.ToString();
        }
    }
}
