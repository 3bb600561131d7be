/*
 * Drives the leave screens of the app through a test host signed in as employee 4, and checks what
 * they show or save against the shared Store. Each test signs in and reaches the leave dashboard
 * through Dashboard. It then issues text commands through Do and reads the visible list with Rows
 * or the first alert with Answered. Expected values are computed from Store before acting, so
 * results depend on the seeded data and on the current year. Rows a test adds stay in Store,
 * except the comp-offs that TheCompOffListLoadsPageAfterPage removes again. FreeDays and Live pick
 * dates that the apply rules will accept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Portal.Microservices.Register.Core.Models;
using Xunit;
using ZalbeVex.Host;
using ZalbeVex.Shared;
using ZalbeVex.Shared.Helper.CustomControls;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.Views;
using ZalbeVex.Shared.Views.Account;
using ZalbeVex.Shared.Views.LMS;

namespace Portal.Tests
{
    /// <summary>
    /// The leave jobs, signed in as Priya (employee 4).
    /// </summary>
    public class LeaveTests : AppTest
    {
        /// <summary>
        /// Employee id of the signed-in user. Every Store query below filters on it, so the counts
        /// match what that user's own lists show.
        /// </summary>
        private const int Priya = 4;
        /// <summary>
        /// Icon glyphs of the edit and cancel buttons, used in commands of the form "click
        /// &lt;glyph&gt; in row N".
        /// </summary>
        private const string EditGlyph = "\uf040", CancelGlyph = "\uf05e";

        [Fact]
        public void TheLeaveDashboardShowsTheBalancesAndOpensTheHolidayCalendar()
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                var year = DateTime.Now.Year;
                // Single asserts that the employee has exactly one earned-leave dashboard row.
                // That row supplies the entitlement, carry-forward and adjustments.
                var board = Store.DashBoards.Single(d => d.EmployeeId == Priya && Store.CodeTitle(d.Type) == "Earned Leave");
                // Availed days are the sum of Days over approved earned leaves whose FromDate
                // falls in this year. A leave that started last year is left out even if it runs
                // into this one.
                var earned = Store.Leaves.Where(l => l.EmployeeId == Priya && Store.CodeTitle(l.LeaveType) == "Earned Leave" && Store.CodeTitle(l.Approved) == "Approved" && l.FromDate.Year == year).Sum(l => l.Days);
                var vm = Dashboard(host);

                // The expected balance is entitlement + carry-forward + adjustments - availed. For
                // example 15 + 3 + 1 - 4 gives 15.
                Assert.Equal((board.Entitlement, earned, board.Entitlement + board.CarryForward + board.Adjustments - earned), (vm.ELEntitled, vm.ELAvailed, vm.EL));
                // Pending is counted across every leave type and year, not only earned leave.
                Assert.Equal(Store.Leaves.Count(l => l.EmployeeId == Priya && Store.CodeTitle(l.Approved) == "Pending"), vm.PendingLeave);

                Do(host, "click Holiday Calendar");
                Shows<HolidayCalendar>(host);
                // Only this year's India holidays are expected on the calendar.
                Assert.Equal(Store.HolidaysAt("India").Count(h => h.Date.Year == year), Rows(host).Count);
            }
        }

        [Theory]
        [InlineData("0", "Earned Leave")] // the first tile; its title is also the balance's heading
        [InlineData("Adjustments", "Adjustments")]
        [InlineData("Comp Off", "Compensatory Off")]
        [InlineData("Work From Home", "Work From Home")]
        [InlineData("On Duty", "On Duty")]
        [InlineData("Loss Of Pay", "Loss Of Pay")]
        public void EachLeaveTileListsTheEmployeesRowsOfItsKind(string tile, string kind)
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                // Earned leave, adjustments and comp-offs are counted from their own Store
                // collections. Every other kind is a Leaves row whose type title equals the tile's
                // kind.
                var expected = kind == "Earned Leave" ? Store.EarnedLeaves.Count(e => e.EmployeeId == Priya)
                    : kind == "Adjustments" ? Store.Adjustments.Count(a => a.EmployeeId == Priya)
                    : kind == "Compensatory Off" ? Store.CompOffs.Count(c => c.EmployeeId == Priya)
                    : Store.Leaves.Count(l => l.EmployeeId == Priya && Store.CodeTitle(l.LeaveType) == kind);
                Dashboard(host);

                Do(host, "tap " + tile);

                // Waits until navigation has left the dashboard. Without this wait, Rows could
                // count a list still on the dashboard.
                Assert.True(host.RunUntil(() => !(host.ShownPage is LeaveManagement)));
                Assert.Equal(expected, Rows(host).Count);
            }
        }

        [Fact]
        public void AFilterClearedOnALeaveListShowsItsOwnRowsAgain()
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                Dashboard(host);
                Do(host, "tap Work From Home");
                Shows<LeaveDetailsPage>(host);

                // Filters to Pending, then clears the filter. The list must return to every
                // work-from-home row rather than staying filtered or mixing in other kinds.
                Do(host, "click Filter", "pick Select Status Pending", "click Apply Filter", "click Filter", "click Clear Filter");

                // OfType keeps only Leaves items, so any other kind of item in the source is not
                // counted.
                Assert.Equal(Store.Leaves.Count(l => l.EmployeeId == Priya && Store.CodeTitle(l.LeaveType) == "Work From Home"), Rows(host).OfType<Leaves>().Count());
            }
        }

        /// <summary>
        /// Comp-offs past the second page (added ones, cancelled, a year back) are loaded too.
        /// </summary>
        [Fact]
        public void TheCompOffListLoadsPageAfterPage()
        {
            // Adds 21 cancelled one-day comp-offs, one per day from 1 January of last year. NextId
            // gives each a fresh id, and Add returns the added object so the same object can be
            // removed afterwards.
            var added = Enumerable.Range(0, 21).Select(i => Add(Store.CompOffs, new CompOff { CompOffId = Gateway.Store.NextId(Store.CompOffs, c => c.CompOffId), EmployeeId = Priya, ReportingManager = 2,
                FromDate = new DateTime(DateTime.Today.Year - 1, 1, 1).AddDays(i), ToDate = new DateTime(DateTime.Today.Year - 1, 1, 1).AddDays(i), Days = 1, Approved = Store.Status("Cancelled") })).ToList();
            try
            {
                using (var host = SignedIn("priya@example.com", "Priya#1"))
                {
                    Dashboard(host);
                    Do(host, "tap Comp Off");
                    Shows<LeaveDetailsPage>(host);

                    // Two scrolls must bring in the later pages, because the count below includes
                    // all 21 added rows.
                    Do(host, "scroll", "scroll");

                    Assert.Equal(Store.CompOffs.Count(c => c.EmployeeId == Priya), Rows(host).Count);
                }
            }
            finally
            {
                // Removes exactly the added objects, matched by Contains, under Store.Lock. Later
                // tests then see only the seeded comp-offs even if an assertion failed.
                lock (Store.Lock)
                    Store.CompOffs.RemoveAll(added.Contains);
            }
        }

        [Fact]
        public void CancellingLeavesCancelsAPendingOneAndAsksToCancelAnApprovedOne()
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                // Its own leaves, at the end of this year, so they stand on the list's first page.
                Leaves Own(string status, int day) => Add(Store.Leaves, new Leaves { LeavesId = Gateway.Store.NextId(Store.Leaves, l => l.LeavesId), EmployeeId = Priya, ReportingManager = 2,
                    FromDate = new DateTime(DateTime.Today.Year, 12, day), ToDate = new DateTime(DateTime.Today.Year, 12, day), Days = 1, LeaveType = Store.CodeId("Leave Type", "Earned Leave"), Approved = Store.Status(status) });
                // Adds a pending leave on 30 December and an approved one on 31 December. Both are
                // one-day earned leaves.
                var pending = Own("Pending", 30).LeavesId;
                var approved = Own("Approved", 31);
                // Taken after both leaves are added, so before.ELAvailed already includes the
                // approved day.
                var before = Dashboard(host);
                Do(host, "tap Pending");
                Shows<LeaveDetailsPage>(host);

                // Each cancel asks for confirmation ("Yes") and then reports the result ("Ok").
                // The row index is looked up again on each pass because the list can change after
                // the first cancel.
                foreach (var id in new[] { pending, approved.LeavesId })
                {
                    Do(host, "click " + CancelGlyph + " in row " + Rows(host).FindIndex(i => ((Leaves)i).LeavesId == id));
                    Answered(host, "Yes");
                    Answered(host, "Ok");
                }

                // A pending leave is cancelled outright, while an approved one only becomes
                // CancelRequested.
                Assert.Equal(("Cancelled", "CancelRequested"), (LeaveStatus(pending), LeaveStatus(approved.LeavesId)));
                var after = Dashboard(host);
                // Pending drops by one, and availed earned leave drops by the approved leave's
                // Days (here 1), even though that leave is only CancelRequested.
                Assert.Equal((before.PendingLeave - 1, before.ELAvailed - approved.Days), (after.PendingLeave, after.ELAvailed));
                // The cancellation must also trigger a leave mail whose route carries
                // isCancelled=True&isApply=True.
                Assert.True(host.RunUntil(() => Store.Mails.Any(m => m.Route.Contains("LeaveEmailTrigger") && m.Route.Contains("isCancelled=True&isApply=True"))));
            }
        }

        [Fact]
        public void CancellingACompOffCancelsIt()
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                // Needs at least one pending comp-off of the employee in the seeded data, since
                // First throws otherwise.
                var id = Store.CompOffs.First(c => c.EmployeeId == Priya && Store.CodeTitle(c.Approved) == "Pending").CompOffId;
                Dashboard(host);
                Do(host, "tap Comp Off");
                Shows<LeaveDetailsPage>(host);

                Do(host, "click " + CancelGlyph + " in row " + Rows(host).FindIndex(i => ((CompOff)i).CompOffId == id));
                Answered(host, "Yes");

                // The first alert was the confirmation; the message asserted here is the second
                // alert's, read before it is answered.
                Assert.Equal("Leave Request Cancelled Successfully", Answered(host, "Ok"));
                Assert.Equal("Cancelled", Store.CodeTitle(Store.CompOffs.Single(c => c.CompOffId == id).Approved));
            }
        }

        /// <summary>
        /// A pending leave, or a pending regional holiday (its date not picked again), moved with
        /// the date pickers.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EditingALeaveMovesItToTheNewDays(bool regionalHoliday)
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                // Needs a regional holiday in India this year.
                var holiday = Store.HolidaysAt("India").First(h => h.Type == "Regional Holiday" && h.Date.Year == DateTime.Today.Year).Date;
                // For the regional-holiday case, a pending Regional Holiday leave is added on that
                // holiday. Otherwise the first seeded pending leave is edited.
                var id = regionalHoliday
                    ? Add(Store.Leaves, new Leaves { LeavesId = Gateway.Store.NextId(Store.Leaves, l => l.LeavesId), EmployeeId = Priya, ReportingManager = 2, FromDate = holiday, ToDate = holiday, Days = 1, Reason = "Festival",
                        LeaveType = Store.CodeId("Leave Type", "Regional Holiday"), Duration = Store.CodeId("Duration", "Full Day"), Approved = Store.Status("Pending") }).LeavesId
                    : Store.Leaves.First(l => l.EmployeeId == Priya && Store.CodeTitle(l.Approved) == "Pending").LeavesId;
                // The first Monday this year that is clear of holidays, today and the employee's
                // live leaves, so the move will not clash.
                var day = FreeDays(DayOfWeek.Monday, 0);
                Dashboard(host);
                Do(host, "tap Pending");
                Shows<LeaveDetailsPage>(host);
                // Evaluated again on each call, because scrolling loads more rows and shifts what
                // FindIndex can find.
                Func<int> row = () => Rows(host).FindIndex(i => ((Leaves)i).LeavesId == id);
                // Scrolls at most five times and stops as soon as the leave's row is loaded.
                for (var page = 0; row() < 0 && page < 5; page++)
                    Do(host, "scroll");

                Do(host, "click " + EditGlyph + " in row " + row());
                // Waits for the apply page to finish loading its lists before the dates are set.
                Loaded(host);
                Dates(host, day, day);
                Do(host, "click ButtonApply");

                Assert.Equal("Applied Leave Successfully", Answered(host, "Ok"));
                var leave = Store.Leaves.Single(l => l.LeavesId == id);
                // A one-day move gives Days 1, and the edited leave stays Pending.
                Assert.Equal((day, day, 1f, "Pending"), (leave.FromDate, leave.ToDate, leave.Days, Store.CodeTitle(leave.Approved)));
                Assert.True(host.RunUntil(() => Store.Mails.Any(m => m.Route.Contains("LeaveEmailTrigger") && m.Route.Contains("isEdited=True"))));
            }
        }

        [Fact]
        public void EditingACompOffMovesItToTheNewDays()
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                // A rejected comp-off is edited, and the assertions below expect it to become
                // Pending again.
                var id = Store.CompOffs.First(c => c.EmployeeId == Priya && Store.CodeTitle(c.Approved) == "Rejected").CompOffId;
                // A Saturday clear of the employee's live comp-offs, since a comp-off must fall on
                // a week-off or holiday.
                var day = FreeDays(DayOfWeek.Saturday, 0, compOff: true);
                Dashboard(host);
                Do(host, "tap Comp Off");
                Shows<LeaveDetailsPage>(host);

                Do(host, "click " + EditGlyph + " in row " + Rows(host).FindIndex(i => ((CompOff)i).CompOffId == id));
                Loaded(host);
                Dates(host, day, day);
                Do(host, "click ButtonApply");

                Assert.Equal("Applied CompOff Successfully", Answered(host, "Ok"));
                var compOff = Store.CompOffs.Single(c => c.CompOffId == id);
                Assert.Equal((day, day, "Pending"), (compOff.FromDate, compOff.ToDate, Store.CodeTitle(compOff.Approved)));
            }
        }

        /// <summary>
        /// Ravi (in a shift) changes only the reason of his pending leave or comp-off: the edit
        /// shows the request's days and saves them as they were.
        /// </summary>
        [Theory]
        [InlineData("Leave")]
        [InlineData("CompOff")]
        public void EditingOnlyTheReasonKeepsTheRequestsDays(string type)
        {
            using (var host = SignedIn("ravi@example.com", "Ravi#1"))
            {
                var leave = type == "Leave";
                // Employee 3 is the user signed in here. Id and dates are taken before editing so
                // the saved row can be compared with them.
                var pending = leave ? Store.Leaves.Where(l => l.EmployeeId == 3 && Store.CodeTitle(l.Approved) == "Pending").Select(l => (Id: l.LeavesId, l.FromDate, l.ToDate)).First()
                    : Store.CompOffs.Where(c => c.EmployeeId == 3 && Store.CodeTitle(c.Approved) == "Pending").Select(c => (Id: c.CompOffId, c.FromDate, c.ToDate)).First();
                Dashboard(host);
                Do(host, leave ? "tap Pending" : "tap Comp Off");
                Shows<LeaveDetailsPage>(host);

                // Rows can be Leaves or CompOff. The as-cast falls through to the CompOff id when
                // the row is not a Leaves.
                Do(host, "click " + EditGlyph + " in row " + Rows(host).FindIndex(i => ((i as Leaves)?.LeavesId ?? ((CompOff)i).CompOffId) == pending.Id));
                Loaded(host);
                // Before any change, both date pickers must already hold the request's own dates.
                Assert.Equal<DateTime?>(new DateTime?[] { pending.FromDate, pending.ToDate }, new[] { "startDatePicker", "endDatePicker" }.Select(n => host.ShownPage.FindByName<CustomDatePicker>(n).NullableDate));
                Do(host, "enter ReasonText Only the reason edited", "click ButtonApply");

                Assert.Equal("Applied " + type + " Successfully", Answered(host, "Ok"));
                var saved = leave ? Store.Leaves.Where(l => l.LeavesId == pending.Id).Select(l => (l.FromDate, l.ToDate, l.Reason)).Single()
                    : Store.CompOffs.Where(c => c.CompOffId == pending.Id).Select(c => (c.FromDate, c.ToDate, c.Reason)).Single();
                Assert.Equal((pending.FromDate, pending.ToDate, "Only the reason edited"), saved);
            }
        }

        /// <summary>
        /// A leave from a Friday to the Monday after counts the two working days (halved for a half
        /// day); a comp-off over a weekend counts both days.
        /// </summary>
        [Theory]
        [InlineData("Leave", "First Half", 1f)]
        [InlineData("CompOff", null, 2f)]
        public void ApplyingAddsAPendingRequestAndTheSameDaysAgainAreRefused(string type, string duration, float days)
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                var leave = type == "Leave";
                // A leave spans Friday to the following Monday (3 days on), a comp-off Saturday to
                // Sunday (1 day on).
                var span = leave ? 3 : 1;
                // For a comp-off, FreeDays checks the employee's comp-offs instead of leaves.
                var from = FreeDays(leave ? DayOfWeek.Friday : DayOfWeek.Saturday, span, !leave);
                var pending = Dashboard(host).PendingLeave;
                var messages = new List<string>();
                // The same request is applied twice. The first must succeed and the second must be
                // refused as already applied.
                for (var time = 0; time < 2; time++)
                {
                    ApplyNow(host, type);
                    if (leave)
                    {
                        Do(host, "pick LeaveTypePicker Earned Leave");
                        Do(host, "pick DurationPicker " + duration);
                    }
                    Dates(host, from, from.AddDays(span));
                    Do(host, "enter ReasonText Applied " + from.ToString("d"), "click ButtonApply");
                    messages.Add(Answered(host, "Ok"));
                }

                Assert.Equal("Applied " + type + " Successfully", messages[0]);
                Assert.Contains("already applied", messages[1]);
                // Single also proves the refused second attempt added no row.
                var added = leave ? Store.Leaves.Where(l => l.EmployeeId == Priya && l.FromDate == from).Select(l => (l.Days, l.Approved, l.WorkLocation)).Single()
                    : Store.CompOffs.Where(c => c.EmployeeId == Priya && c.FromDate == from).Select(c => (c.Days, c.Approved, c.WorkLocation)).Single();
                // The stored work location must be India.
                Assert.Equal((days, "Pending", "India"), (added.Days, Store.CodeTitle(added.Approved), Store.CodeTitle(added.WorkLocation)));
                // Only a leave raises the dashboard's pending count; a new comp-off leaves it
                // unchanged.
                Assert.Equal(pending + (leave ? 1 : 0), Dashboard(host).PendingLeave);
            }
        }

        [Theory]
        [InlineData("priya", "Leave", "Saturday", "From Date Selected is a Week End")]
        [InlineData("priya", "Leave", "holiday", "From Date Selected is a Holiday")]
        [InlineData("priya", "Leave", "next year", "Date Range Should be within the current Year")]
        [InlineData("priya", "CompOff", "Monday", "From Date Selected is a Week Day, Please Select a WeekOff/Holiday for CompOff")]
        [InlineData("ravi", "Leave", "off shift", "From Date Should be in your Shift Dates")]
        public void AFromDateAgainstTheRulesIsShownAtItsField(string user, string type, string day, string error)
        {
            // The password is built from the user name: "priya" gives "Priya#1".
            using (var host = SignedIn(user + "@example.com", char.ToUpper(user[0]) + user.Substring(1) + "#1"))
            {
                var today = DateTime.Today;
                // The holiday case takes the first weekday holiday this year other than today. The
                // off-shift case takes the first day after 1 January, within 300 days, that is not
                // today and has no shift for employee 3.
                var date = day == "Saturday" ? FreeDays(DayOfWeek.Saturday, 0)
                    : day == "holiday" ? Store.HolidaysAt("India").Select(h => h.Date).First(d => d.Year == today.Year && d != today && d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday)
                    : day == "next year" ? new DateTime(today.Year + 1, 1, 4)
                    : day == "Monday" ? FreeDays(DayOfWeek.Monday, 0)
                    : Enumerable.Range(1, 300).Select(i => new DateTime(today.Year, 1, 1).AddDays(i)).First(d => d != today && !Store.Shifts.Any(s => s.EmployeeId == 3 && s.Date.Date == d));
                ApplyNow(host, type);
                if (day == "next year")
                {
                    // First a valid request, which enables Apply.
                    Dates(host, FreeDays(DayOfWeek.Monday, 0), FreeDays(DayOfWeek.Monday, 0));
                    Do(host, "enter ReasonText Family function");
                }
                // Sets the start date straight on the picker, then lets the host run so the page
                // can validate it.
                host.ShownPage.FindByName<DatePicker>("startDatePicker").Date = date;
                host.RunUntilIdle(100);

                var label = host.ShownPage.FindByName<Label>("FromDateError");
                // The error must be both set and visible in the label under the from-date field.
                Assert.Equal((error, true), (label.Text, label.IsVisible));
                // Apply stays disabled while the from date breaks a rule.
                Assert.False(host.ShownPage.FindByName<Button>("ButtonApply").IsEnabled);
            }
        }


        /// <summary>
        /// Waits for the alert, answers it and gives its message.
        /// </summary>
        private static string Answered(AppHost host, string button)
        {
            // Fails with "no alert" if no alert appears. The message is read from the first alert
            // before that alert is answered.
            Assert.True(host.RunUntil(() => host.Alerts.Count > 0), "no alert");
            var message = host.Alerts[0].Message;
            Do(host, "answer " + button);
            return message;
        }

        /// <summary>
        /// Apply Now on the shown page, answered with the type.
        /// </summary>
        private static void ApplyNow(AppHost host, string type)
        {
            ((BasePage)host.ShownPage).ButtonApply_Clicked(null, EventArgs.Empty);
            // Calls the page's apply handler directly with a null sender, then waits for the
            // action sheet that asks which kind of request to apply.
            Assert.True(host.RunUntil(() => host.ActionSheets.Count > 0));
            Do(host, "answer " + type);
            Loaded(host);
        }

        /// <summary>
        /// The apply page shown with its lists loaded.
        /// </summary>
        private static void Loaded(AppHost host)
        {
            // Waits until the apply page is shown and no longer busy, so its pickers hold their
            // loaded lists.
            Shows<ApplyLeavePage>(host);
            Assert.True(host.RunUntil(() => !host.ShownPage.IsBusy));
        }

        private static string LeaveStatus(int id)
        {
            // Reads a leave's status title back from Store. Single throws if the id is missing or
            // duplicated.
            return Store.CodeTitle(Store.Leaves.Single(l => l.LeavesId == id).Approved);
        }

        private static RegisterPageViewModel Dashboard(AppHost host)
        {
            // Opens Leave Management from the menu and returns the dashboard's view model, so
            // tests can read its balances.
            Do(host, "menu Leave Management");
            Shows<LeaveManagement>(host);
            return (RegisterPageViewModel)host.ShownPage.BindingContext;
        }

        private static List<object> Rows(AppHost host)
        {
            // Copies the items of the first visible list view into a list. Indexes into it match
            // the "in row N" commands.
            return Driver.Descendants(host.ShownPage).OfType<ListView>().First(l => l.IsVisible).ItemsSource.Cast<object>().ToList();
        }


        private static void Dates(AppHost host, DateTime from, DateTime to)
        {
            // The start date is set and settled before the end date, so the start date's handling
            // has run before the end date is checked.
            host.ShownPage.FindByName<DatePicker>("startDatePicker").Date = from;
            host.RunUntilIdle(100);
            host.ShownPage.FindByName<DatePicker>("endDatePicker").Date = to;
            host.RunUntilIdle(100);
        }

        /// <summary>
        /// The first day of this year on that weekday from which the days of span are free for
        /// Priya: today not among them, the first and last not a holiday, none in a live leave (or
        /// comp-off) of hers.
        /// </summary>
        private static DateTime FreeDays(DayOfWeek first, int span, bool compOff = false)
        {
            // Holiday dates are compared by Date, so any time part is dropped.
            var holidays = Store.HolidaysAt("India").Select(h => h.Date.Date).ToList();
            // Requests that are neither cancelled nor rejected still occupy their days.
            var live = compOff
                ? Store.CompOffs.Where(c => c.EmployeeId == Priya && Live(c.Approved)).Select(c => (From: c.FromDate.Date, To: c.ToDate.Date)).ToList()
                : Store.Leaves.Where(l => l.EmployeeId == Priya && Live(l.Approved)).Select(l => (From: l.FromDate.Date, To: l.ToDate.Date)).ToList();
            // Candidates run from 2 January to the year's end, since i starts at 1. Today must not
            // lie between d and d+span, and both ends must fall in this year. Neither end may be a
            // holiday, though days in between may be. The span must not overlap any live request:
            // a Friday d with span 3 ends on Monday d+3, and a live leave on that Monday gives
            // From <= d+3 and d <= To, so that Friday is skipped. First throws if no day fits.
            return Enumerable.Range(1, 360).Select(i => new DateTime(DateTime.Today.Year, 1, 1).AddDays(i))
                .First(d => d.DayOfWeek == first && (d > DateTime.Today || d.AddDays(span) < DateTime.Today) && d.AddDays(span).Year == d.Year && !holidays.Contains(d)
                    && !holidays.Contains(d.AddDays(span)) && !live.Any(l => l.From <= d.AddDays(span) && d <= l.To));
        }

        private static bool Live(Guid status)
        {
            // Only Cancelled and Rejected are not live. Pending, approved and any other status
            // count as live.
            return status != Store.Status("Cancelled") && status != Store.Status("Rejected");
        }
    }
}
