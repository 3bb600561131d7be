using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Portal.Shared.Domain.Interfaces;

namespace Portal.Shared.Domain.PagedList
{
    /// <summary>
    /// One page of a larger list. Serialized as an object, so the page's items travel together
    /// with its paging figures.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class PagedList<T> : IPagedList<T>
    {
        /// <summary>
        /// Takes page pageNumber (from 1) of pageSize items out of the superset.
        /// </summary>
        public PagedList(IEnumerable<T> superset, int pageNumber, int pageSize)
        {
            var all = superset as IQueryable<T> ?? (superset ?? Enumerable.Empty<T>()).AsQueryable();
            TotalItemCount = all.Count();
            PageNumber = pageNumber;
            PageSize = pageSize;
            Subset = all.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }

        /// <summary>
        /// A page whose items and total are already known, as it comes back from the wire.
        /// </summary>
        [JsonConstructor]
        public PagedList(IEnumerable<T> subset, int pageNumber, int pageSize, int totalItemCount)
        {
            Subset = (subset ?? Enumerable.Empty<T>()).ToList();
            PageNumber = pageNumber;
            PageSize = pageSize;
            TotalItemCount = totalItemCount;
        }

        [JsonProperty]
        public List<T> Subset { get; }
        [JsonProperty]
        public int PageNumber { get; }
        [JsonProperty]
        public int PageSize { get; }
        [JsonProperty]
        public int TotalItemCount { get; }

        public int PageCount => PageSize > 0 ? (TotalItemCount + PageSize - 1) / PageSize : 0;
        public int Count => Subset.Count;
        public bool HasPreviousPage => PageNumber > 1;
        public bool HasNextPage => PageNumber < PageCount;
        public bool IsFirstPage => PageNumber == 1;
        public bool IsLastPage => PageNumber >= PageCount;
        public T this[int index] => Subset[index];

        public IEnumerator<T> GetEnumerator() => Subset.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
