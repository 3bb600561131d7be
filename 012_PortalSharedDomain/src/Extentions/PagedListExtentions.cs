/*
 * Lets any sequence be cut into a page with ToPagedList(pageNumber, pageSize), using PagedList's
 * constructor, where pages count from 1.
 */
using System.Collections.Generic;
using Portal.Shared.Domain.Interfaces;

namespace Portal.Shared.Domain.Extentions
{
    public static class PagedListExtentions
    {
        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> superset, int pageNumber, int pageSize)
        {
            return new PagedList.PagedList<T>(superset, pageNumber, pageSize);
        }
    }
}
