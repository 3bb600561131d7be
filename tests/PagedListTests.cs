/*
 * Tests the paged list on plain integers and on a view model's page. The tests cover how a
 * superset is split into pages, the flags that give a page's position, the empty case, and a round
 * trip of the page through Newtonsoft JSON. Pages are built either with ToPagedList or with the
 * PagedList constructor, and both take a one-based page number followed by a page size.
 */
using System.Linq;
using Newtonsoft.Json;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Domain.Extentions;
using Portal.Shared.Domain.PagedList;
using Xunit;

namespace Portal.Tests
{
    public class PagedListTests
    {
        [Fact]
        public void PagesSplitTheSupersetAndTellWhereTheyStand()
        {
            var numbers = Enumerable.Range(1, 25);

            // Page numbers are one-based. With 25 items and a size of 10, pages 1, 2 and 3 hold
            // 1–10, 11–20 and 21–25, so PageCount is 3 and only the last page is short.
            var first = numbers.ToPagedList(1, 10);
            var middle = numbers.ToPagedList(2, 10);
            var last = numbers.ToPagedList(3, 10);

            Assert.Equal(Enumerable.Range(11, 10), middle);
            Assert.Equal(new[] { 21, 22, 23, 24, 25 }, last);
            Assert.Equal((25, 3, 10), (middle.TotalItemCount, middle.PageCount, middle.Count));
            Assert.Equal((false, true, true), (first.HasPreviousPage, first.HasNextPage, first.IsFirstPage));
            Assert.Equal((true, true), (middle.HasPreviousPage, middle.HasNextPage));
            Assert.Equal((true, false, true), (last.HasPreviousPage, last.HasNextPage, last.IsLastPage));
            // The indexer counts from the start of the page, so index 0 of page 3 is item 21, not
            // item 1 of the superset.
            Assert.Equal(21, last[0]);
        }

        [Fact]
        public void AnEmptyListHasOnePageWithNothingAround()
        {
            // Only the totals and the two neighbour flags are asserted here, not PageCount.
            var page = Enumerable.Empty<int>().ToPagedList(1, 10);

            Assert.Equal((0, 0, false, false), (page.TotalItemCount, page.Count, page.HasNextPage, page.HasPreviousPage));
        }

        [Fact]
        public void AViewModelsPageKeepsItsItemsAndFiguresThroughJson()
        {
            var attendance = Enumerable.Range(1, 7).Select(i => new Attendance { AttendanceId = i });
            // Page 2 of size 3 over 7 items holds ids 4, 5 and 6. PageCount is 7/3 rounded up,
            // which is 3, so page 2 still has a next page.
            var sent = new AttendanceViewModel { attendanceList = new PagedList<Attendance>(attendance, 2, 3) };

            // The view model is written out and read back, so the assertions below hold only if
            // both the items and the page figures survive JSON.
            var received = JsonConvert.DeserializeObject<AttendanceViewModel>(JsonConvert.SerializeObject(sent));

            Assert.Equal(new[] { 4, 5, 6 }, received.attendanceList.Select(a => a.AttendanceId));
            Assert.Equal((2, 3, 7, 3), (received.attendanceList.PageNumber, received.attendanceList.PageSize, received.attendanceList.TotalItemCount, received.attendanceList.PageCount));
            Assert.True(received.attendanceList.HasNextPage);
        }
    }
}
