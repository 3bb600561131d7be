/*
 * Each test signs in through SignedIn, adds rows to the gateway's Store under its lock, opens the
 * Approvals overview and one of its tiles, and drives the buttons with driver commands. It then
 * checks the alert titles and the rows' status titles, approver and remarks, read back from the
 * same objects it added. The gateway and its Store live for the whole run, so rows added here stay
 * for later tests. That is why ids come from fixed high numbers or Store.NextId, why rows are
 * looked up by id rather than assumed at row 0, and why the last test puts its statuses back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Portal.Microservices.Register.Core.Models;
using Xamarin.Forms;
using Xunit;
using ZalbeVex.Host;
using ZalbeVex.Shared;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.Views;
using ZalbeVex.Shared.Views.Account;
using ZalbeVex.Shared.Views.Register;

namespace Portal.Tests
{
    /// <summary>
    /// The manager (employee 2, manager of 3 and 4) deciding his team's requests. Each test adds
    /// its own pending requests, dated ahead so they head the lists.
    /// </summary>
    public class ApprovalTests : AppTest
    {
        /// <summary>
        /// Texts of the approve and deny buttons in each row, as the driver's click and tap
        /// commands match them.
        /// </summary>
        private const string Approve = "\uf00c", Deny = "\uf00d";


        /// <summary>
        /// The manager's Approvals page opened from the menu, then the tile (0 Leaves, 1 CompOffs,
        /// 2 ShiftSwap, 3 TimeSheets) when given.
        /// </summary>
        private static ApprovalsViewModel Approvals(AppHost host, int tile = -1)
        {
            Do(host, "menu Approvals");
            // Waits for both the page type and its view model, since the counts are read from the
            // binding context.
            Assert.True(host.RunUntil(() => host.ShownPage is Approvals && host.ShownPage.BindingContext is ApprovalsViewModel));
            // Captured before any tile is tapped, so the caller gets the overview's counts even
            // when a list page is opened next.
            var counts = (ApprovalsViewModel)host.ShownPage.BindingContext;
            // The default of -1 taps nothing and leaves the overview shown.
            if (tile >= 0)
                Do(host, "tap " + tile);
            return counts;
        }

        private static List<T> Listed<T>(AppHost host)
        {
            // Reads the list in the page's own order, so an index found here is the row number a
            // driver command needs.
            return ((IEnumerable<T>)host.ShownPage.FindByName<ListView>("DetailsListView").ItemsSource).ToList();
        }

        private static void Succeeds(AppHost host)
        {
            // Takes the first alert's title, then answers it with Ok before the next step.
            Assert.Equal("Success", Alert(host));
            Do(host, "answer Ok");
        }

        private static bool Mailed(string route)
        {
            // Matches by substring over every mail recorded so far in the run, so a route such as
            // ApproveLeave?approval=False is found whichever test sent it.
            lock (Store.Lock)
                return Store.Mails.Any(m => m.Route.Contains("/Register/" + route));
        }

        [Fact]
        public void TheOverviewAndTheHomeChartCountTheTeamsPendingRequests()
        {
            using (var host = SignedIn())
            {
                HomePageViewModel home = null;
                // The assignment inside the condition keeps the home view model once the home page
                // has bound it.
                Assert.True(host.RunUntil(() => (home = host.ShownPage.BindingContext as HomePageViewModel) != null));
                var counts = Approvals(host);

                // Employees 3 and 4 report to the signed-in manager; each count must equal the
                // Store rows that Store.AwaitsApproval counts as undecided.
                var team = new[] { 3, 4 };
                Assert.Equal(Store.Leaves.Count(l => team.Contains(l.EmployeeId) && Store.AwaitsApproval(l.Approved)), counts.PendingLeaves);
                Assert.Equal(Store.CompOffs.Count(c => team.Contains(c.EmployeeId) && Store.AwaitsApproval(c.Approved)), counts.PendingCompOffs);
                Assert.Equal(Store.ShiftSwaps.Count(s => team.Contains(s.EmployeeId) && Store.AwaitsApproval(s.Approved)), counts.PendingShiftSwaps);
                Assert.True(counts.PendingTimeSheets > 0);
                // The home chart must show the same leave and timesheet counts as the overview.
                Assert.Equal((counts.PendingLeaves, counts.PendingTimeSheets), (home.PendingLeaves, home.PendingTimeSheets));
            }
        }

        [Fact]
        public void AManagerApprovesOneLeaveAndRejectsAnotherWithAReason()
        {
            var day = DateTime.Today.AddYears(2);
            using (var host = SignedIn())
            {
                // Dated two years ahead so both head the list, with first, dated a day later than
                // second, in row 0.
                var first = Add(Store.Leaves, new Leaves { LeavesId = 9001, EmployeeId = 4, ReportingManager = 2, FromDate = day, ToDate = day, Days = 1, Approved = Store.Status("Pending") });
                var second = Add(Store.Leaves, new Leaves { LeavesId = 9002, EmployeeId = 4, ReportingManager = 2, FromDate = day.AddDays(-1), ToDate = day.AddDays(-1), Days = 1, Approved = Store.Status("Pending") });
                // The overview's count is read before tile 0 opens the leave list, so it includes
                // both new leaves.
                var before = Approvals(host, 0).PendingLeaves;
                Shows<LeaveRequests>(host);

                // Both clicks go to row 0: first heads the list, and once it is approved the next
                // Deny in row 0 reaches second, as the asserts below check.
                Do(host, "click " + Approve + " in row 0");
                Succeeds(host);
                Do(host, "click " + Deny + " in row 0");
                Assert.Equal("Confirm", Alert(host));
                // A denial asks Confirm, then shows ReasonEditor, whose text becomes the leave's
                // ApprovalRemarks.
                Do(host, "answer Yes", "enter ReasonEditor No cover that week", "click Ok");
                Succeeds(host);

                // ApprovedBy holds the deciding manager's employee id, 2.
                Assert.Equal(("Approved", 2), (Store.CodeTitle(first.Approved), first.ApprovedBy));
                Assert.Equal(("Rejected", "No cover that week"), (Store.CodeTitle(second.Approved), second.ApprovalRemarks));
                Assert.True(Mailed("ApproveLeave?approval=False"));
                // A fresh overview must count exactly the two decided leaves fewer.
                Assert.Equal(before - 2, Approvals(host).PendingLeaves);
            }
        }

        [Fact]
        public void ARejectionCalledOffAtTheReasonLeavesTheLeavePending()
        {
            // A year ahead: on the list's first page, under the leaves the other tests decide.
            var day = DateTime.Today.AddYears(1);
            using (var host = SignedIn())
            {
                // Store.NextId gives an id not yet in the table, so reruns in one process do not
                // collide with the 9001 rows of other tests.
                var leave = Add(Store.Leaves, new Leaves { LeavesId = Gateway.Store.NextId(Store.Leaves, l => l.LeavesId), EmployeeId = 4, ReportingManager = 2, FromDate = day, ToDate = day, Days = 1, Approved = Store.Status("Pending") });
                Approvals(host, 0);
                Shows<LeaveRequests>(host);

                Do(host, "click " + Deny + " in row " + Listed<Leaves>(host).FindIndex(l => l.LeavesId == leave.LeavesId));
                // Cancel is clicked at the reason step, after the confirmation was answered Yes.
                Do(host, "answer Yes", "click Cancel");

                // Waits the full 2000 ms: any alert in that time would mean the rejection was
                // sent.
                Assert.False(host.RunUntil(() => host.Alerts.Count > 0, 2000), "alert: " + host.Alerts.FirstOrDefault()?.Title);
                // The reason editor must be closed again, not left waiting for text.
                Assert.False(Driver.Shown(host.ShownPage.FindByName<Editor>("ReasonEditor")));
                Assert.Equal("Pending", Store.CodeTitle(leave.Approved));
            }
        }

        [Fact]
        public void AManagerApprovesACompOff()
        {
            var day = DateTime.Today.AddYears(2);
            using (var host = SignedIn())
            {
                var compOff = Add(Store.CompOffs, new CompOff { CompOffId = 9001, EmployeeId = 3, ReportingManager = 2, FromDate = day, ToDate = day, Days = 1, Active = true, Approved = Store.Status("Pending") });
                // Tile 1 opens comp-offs on the same LeaveRequests page type that leaves use.
                Approvals(host, 1);
                Shows<LeaveRequests>(host);

                Do(host, "click " + Approve + " in row 0");
                Succeeds(host);

                Assert.Equal(("Approved", 2), (Store.CodeTitle(compOff.Approved), compOff.ApprovedBy));
                Assert.True(Mailed("ApproveCompOff?approval=True"));
            }
        }

        [Fact]
        public void AManagerRejectsAShiftSwap()
        {
            var day = DateTime.Today.AddYears(2);
            using (var host = SignedIn())
            {
                var swap = Add(Store.ShiftSwaps, new ShiftSwap { ShiftSwapId = 9001, EmployeeId = 3, ReportingManager = 2, ShiftSwapPerson = 6, ShiftId = 2, SwapId = 37, Date = day, SwapTo = day, Approved = Store.Status("Pending") });
                Approvals(host, 2);
                Shows<ShiftSwapPage>(host);

                // A shift swap is denied at once, with no Confirm or reason as for leaves, so
                // Succeeds follows directly.
                Do(host, "click " + Deny + " in row 0");
                Succeeds(host);

                Assert.Equal(("Rejected", 2), (Store.CodeTitle(swap.Approved), swap.ApprovedBy));
                Assert.True(Mailed("ApproveShiftSwap?approval=False"));
            }
        }

        /// <summary>
        /// A leave awaiting cancellation is approved into Cancelled, while one already Approved is
        /// refused and left unchanged.
        /// </summary>
        [Theory]
        [InlineData("CancelRequested", "Success", "Cancelled")]
        [InlineData("Approved", "Approval Failed", "Approved")]
        public void ApprovingACancellationCancelsTheLeaveAndADecidedLeaveIsRefused(string status, string alert, string after)
        {
            using (var host = SignedIn())
            {
                var leave = Add(Store.Leaves, new Leaves { LeavesId = Gateway.Store.NextId(Store.Leaves, l => l.LeavesId), EmployeeId = 3, ReportingManager = 2, FromDate = DateTime.Today.AddYears(3), ToDate = DateTime.Today.AddYears(3), Days = 1, Approved = Store.Status(status) });
                Approvals(host, 0);
                Shows<LeaveRequests>(host);

                Do(host, "click " + Approve + " in row " + Listed<Leaves>(host).FindIndex(l => l.LeavesId == leave.LeavesId));

                Assert.Equal(alert, Alert(host));
                Assert.Equal(after, Store.CodeTitle(leave.Approved));
            }
        }

        [Fact]
        public void RequestsOfAnotherManagersReporteesAreNotListed()
        {
            using (var host = SignedIn())
            {
                var day = DateTime.Today.AddYears(3);
                Add(Store.Leaves, new Leaves { LeavesId = Gateway.Store.NextId(Store.Leaves, l => l.LeavesId), EmployeeId = 6, ReportingManager = 1, FromDate = day, ToDate = day, Days = 1, Approved = Store.Status("Pending") });
                Approvals(host, 0);
                Shows<LeaveRequests>(host);

                // Guards the next check, which would pass on an empty list.
                Assert.NotEmpty(Listed<Leaves>(host));
                // The leave of employee 6, who reports to manager 1, must not appear among
                // employee 2's requests.
                Assert.All(Listed<Leaves>(host), l => Assert.Contains(l.EmployeeId, new[] { 3, 4 }));
            }
        }

        [Fact]
        public void AnEmployeeWithoutReporteesHasNoApprovals()
        {
            using (var host = SignedIn("ravi@example.com", "Ravi#1"))
            {
                // The driver throws ArgumentException for the menu command, as the menu gives this
                // employee no Approvals entry.
                Assert.Throws<ArgumentException>(() => Do(host, "menu Approvals"));
                // The home chart's container is hidden for an employee with no team.
                Assert.False(((View)host.ShownPage.FindByName<View>("ApprovalsChart").Parent).IsVisible);
            }
        }

        [Fact]
        public void AManagerApprovesAndDeniesATeamMembersTimesheetRowsThenAllOfThem()
        {
            using (var host = SignedIn())
            {
                // The first day of this month, a year on, so the three rows head the timesheet
                // lists.
                var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(12);
                // Three submitted, pending 8-hour rows on consecutive days, ids 9001 to 9003, for
                // employee 4.
                var rows = Enumerable.Range(0, 3).Select(i => Add(Store.TimeSheets, new TimeSheets { TimeSheetId = 9001 + i, EmployeeId = 4, ReportingManager = 2, Date = month.AddDays(i), Hours = 8,
                    ProjectCode = Store.CodeId("Project Assignation", "Beacon"), Submitted = true, Approved = Store.Status("Pending") })).ToList();
                Approvals(host, 3);
                Shows<TimeSheetRequestsPage>(host);
                // Row 0 of the requests list opens that employee's timesheet rows.
                Do(host, "row DetailsListView 0");
                Shows<TimeSheetApprovalsPage>(host);

                Do(host, "tap " + Approve + " in row 0");
                Succeeds(host);
                Do(host, "tap " + Deny + " in row 1");
                Succeeds(host);
                // Only the third row is left Pending after one approval and one denial.
                Assert.Equal(new[] { "Approved", "Rejected", "Pending" }, rows.Select(t => Store.CodeTitle(t.Approved)));
                // The shown list carries the new status too, not only the Store.
                Assert.Equal(Store.Status("Rejected"), Listed<TimeSheets>(host)[1].Approved);

                // The page-wide Approve decides every row shown, the rejected one included.
                Do(host, "click " + Approve);
                Succeeds(host);
                Assert.All(rows, t => Assert.Equal("Approved", Store.CodeTitle(t.Approved)));
                Assert.True(Mailed("ApproveTimeSheet"));
            }
        }

        [Fact]
        public void ApproveAllApprovesThePendingTimesheetsOfTheManagersTeamOnly()
        {
            using (var host = SignedIn())
            {
                List<TimeSheets> pending;
                lock (Store.Lock)
                    pending = Store.TimeSheets.Where(t => t.Submitted && t.Approved == Store.Status("Pending")).ToList();
                try
                {
                    Approvals(host, 3);
                    Shows<TimeSheetRequestsPage>(host);
                    Do(host, "click Approve All");
                    Assert.Equal("Success!", Alert(host));

                    // Rows of manager 2 become Approved; every other manager's stay Pending.
                    Assert.All(pending, t => Assert.Equal(t.ReportingManager == 2 ? "Approved" : "Pending", Store.CodeTitle(t.Approved)));
                    // Makes sure the snapshot holds rows of another manager, so the check above
                    // can catch over-approval.
                    Assert.Contains(pending, t => t.ReportingManager != 2);
                    Assert.True(Mailed("ApproveAllTimeSheet"));
                }
                finally
                {
                    // Resets the snapshot to Pending, since the Store outlives this test and the
                    // overview test expects pending timesheets.
                    lock (Store.Lock)
                        pending.ForEach(t => t.Approved = Store.Status("Pending"));
                }
            }
        }
    }
}
