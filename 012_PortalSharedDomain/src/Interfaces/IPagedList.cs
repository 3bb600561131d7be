using System.Collections.Generic;

namespace Portal.Shared.Domain.Interfaces
{
    /// <summary>
    /// One page of a larger list, with the figures needed to page through it.
    /// </summary>
    public interface IPagedList<out T> : IEnumerable<T>
    {
        int PageNumber { get; }
        int PageSize { get; }
        int TotalItemCount { get; }
        int PageCount { get; }
        int Count { get; }
        bool HasPreviousPage { get; }
        bool HasNextPage { get; }
        bool IsFirstPage { get; }
        bool IsLastPage { get; }
        T this[int index] { get; }
    }
}
