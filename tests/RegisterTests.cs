/*
 * Drives the app's register screens through a test host and checks what the pages show against the
 * example data in Store. Each test signs in with SignedIn and reaches its page through the menu
 * and a tile, using Opened or SwapsOfRavi. Commands are passed as text to Do, and RunUntil waits
 * for asynchronous loads before anything is asserted. The list helpers look up the page that is
 * shown at the moment of the call, so they can be called again after a navigation or a scroll.
 * Employee 2 is the manager account and employee 3 is the account behind the shift and swap tests.
 * Swaps are picked by their approval title, which Store.CodeTitle reads back.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Xamarin.Forms;
using Xunit;
using ZalbeVex.Host;
using ZalbeVex.Shared.Helper.CustomControls;
using ZalbeVex.Shared.Helper.Filters;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.Views;
using ZalbeVex.Shared.Views.Account;
using ZalbeVex.Shared.Views.Register;

namespace Portal.Tests
{
    public class RegisterTests : AppTest
    {
        /// <summary>
        /// These are the button texts that the "click &lt;text&gt; in row &lt;n&gt;" commands match
        /// to find a row's edit and cancel buttons.
        /// </summary>
        private const string Edit = "\uf040", Cancel = "\uf05e";


        /// <summary>
        /// Signs in the account that the swap and shift tests treat as employee 3, the user who is
        /// in shift.
        /// </summary>
        private static AppHost Ravi() => SignedIn("ravi@example.com", "Ravi#1");

        /// <summary>
        /// Register, then the tile of that title, and waits for its list page.
        /// </summary>
        private static AppHost Opened<TPage>(AppHost host, string tile)
        {
            Do(host, "menu Register");
            // The register page is confirmed before the tile is tapped, so the tap reaches that
            // page and not the one shown earlier.
            Shows<RegisterPage>(host);
            Do(host, "tap " + tile);
            Shows<TPage>(host);
            return host;
        }

        /// <summary>
        /// The control is looked up on the page shown at the time of the call, so a lookup made
        /// after a navigation finds the new page's control.
        /// </summary>
        private static ListView List(AppHost host, string name) => host.ShownPage.FindByName<ListView>(name);

        /// <summary>
        /// Takes a snapshot of the current ItemsSource. Rows added later by a scroll appear only
        /// when this is called again.
        /// </summary>
        private static object[] Items(ListView list) => list.ItemsSource.Cast<object>().ToArray();

        /// <summary>
        /// Goes through the templated cells by index and returns the first whose binding context
        /// matches. First throws if no cell matches.
        /// </summary>
        private static Cell CellOf(ListView list, Func<object, bool> item)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            return Enumerable.Range(0, cells.Count).Select(i => cells[i]).First(c => item(c.BindingContext));
        }

        private static void Message(AppHost host, string title, string message)
        {
            // Compares the first recorded alert's title, as Alert reports it, and its message in a
            // single assertion, then answers Ok so that later commands reach the page.
            Assert.Equal((title, message), (Alert(host), host.Alerts[0].Message));
            Do(host, "answer Ok");
        }

        /// <summary>
        /// Ravi's own swap requests, reached from his shifts.
        /// </summary>
        private static AppHost SwapsOfRavi()
        {
            var host = Opened<ShiftPage>(Ravi(), "Shift");
            Do(host, "click Shift Swap");
            Shows<ShiftSwapPage>(host);
            // ItemsSource can still be null while the page loads. The "== true" turns that null
            // into false, so the wait goes on until rows exist.
            Assert.True(host.RunUntil(() => List(host, "DetailsListView").ItemsSource?.Cast<object>().Any() == true));
            return host;
        }

        /// <summary>
        /// Queries the current Store on every call. A swap whose status changed since an earlier
        /// call is no longer returned for its old status. First throws when no swap of employee 3
        /// has one of the given titles.
        /// </summary>
        private static ShiftSwap SwapOfRavi(params string[] statuses) =>
            Store.ShiftSwaps.First(s => s.EmployeeId == 3 && statuses.Contains(Store.CodeTitle(s.Approved)));

        // Not today: a new swap's pickers start on today, where picking it again changes nothing.
        private static DateTime FreeShiftDay(int employeeId) =>
            Store.Shifts.Where(s => s.EmployeeId == employeeId && s.Date.Month == DateTime.Now.Month && s.Date.Date != DateTime.Today && !Store.ShiftSwaps.Any(w => w.ShiftId == s.ShiftId))
                .Select(s => s.Date).First();

        /// <summary>
        /// The attendance list starts with the ten newest days of employee 2. One scroll adds the
        /// next ten after them, so 20 rows in newest-first order are expected.
        /// </summary>
        [Fact]
        public void AttendanceShowsTheLatestTenDaysAndTheNextTenAtTheEnd()
        {
            using (var host = Opened<AttendancePage>(SignedIn("manager@example.com", "Manager#1"), "Attendance"))
            {
                // This is the expected order: newest date first, the same order the list is
                // compared in.
                var days = Store.Attendances.Where(a => a.EmployeeId == 2).OrderByDescending(a => a.Date).Select(a => a.AttendanceId).ToList();
                var list = List(host, "AttendanceItemsListView");
                Assert.Equal(days.Take(10), Items(list).Cast<Attendance>().Select(a => a.AttendanceId));

                Do(host, "scroll AttendanceItemsListView");

                Assert.Equal(days.Take(20), Items(list).Cast<Attendance>().Select(a => a.AttendanceId));
            }
        }

        /// <summary>
        /// Shifts behave the same way: after one scroll, the 20 newest shifts of employee 3 are
        /// shown.
        /// </summary>
        [Fact]
        public void AUserInShiftSeesHisShiftsPageByPage()
        {
            using (var host = Opened<ShiftPage>(Ravi(), "Shift"))
            {
                var shifts = Store.Shifts.Where(s => s.EmployeeId == 3).OrderByDescending(s => s.Date).Select(s => s.ShiftId).ToList();
                var list = List(host, "ShiftItemsListView");
                Do(host, "scroll ShiftItemsListView");

                Assert.Equal(shifts.Take(20), Items(list).Cast<Shift>().Select(s => s.ShiftId));
            }
        }

        /// <summary>
        /// Cancelling an approved swap moves it to CancelRequested, and cancelling a pending swap
        /// moves it to Cancelled. Either way a mail goes to the swap trigger route, and the row's
        /// status changes in the open list.
        /// </summary>
        [Theory]
        [InlineData("Approved", "CancelRequested")]
        [InlineData("Pending", "Cancelled")]
        public void CancellingAnApprovedSwapAsksTheManagerAnyOtherIsCancelled(string status, string becomes)
        {
            using (var host = SwapsOfRavi())
            {
                var swap = SwapOfRavi(status);
                // The mail count is read before the click, so the wait below can see the new mail
                // arrive.
                var mails = Store.Mails.Count;

                // The row number is the swap's index in the list's current items. FindIndex gives
                // -1 when the swap is not listed.
                Do(host, "click " + Cancel + " in row " + Array.FindIndex(Items(List(host, "DetailsListView")), i => ((ShiftSwapExtension)i).ShiftSwapId == swap.ShiftSwapId));
                Assert.Equal("Cancel", Alert(host));
                Do(host, "answer Yes");

                // The new mail is taken as the sign that the cancel has finished, and only then
                // are the store and the row checked.
                Assert.True(host.RunUntil(() => Store.Mails.Count > mails));
                Assert.Equal(becomes, Store.CodeTitle(Store.ShiftSwaps.Single(s => s.ShiftSwapId == swap.ShiftSwapId).Approved));
                Assert.Contains("ShiftSwapEmailTrigger", Store.Mails.Last().Route);
                Assert.Equal(becomes, Items(List(host, "DetailsListView")).Cast<ShiftSwapExtension>().Single(s => s.ShiftSwapId == swap.ShiftSwapId).Status);
            }
        }

        /// <summary>
        /// After a cancel, an edit opened and left with the platform's back button comes back to
        /// the rows as they are now, with their status and buttons.
        /// </summary>
        [Fact]
        public void ComingBackFromAnEditShowsTheSwapsAsTheyAreNow()
        {
            using (var host = SwapsOfRavi())
            {
                var swap = SwapOfRavi("Approved", "Pending");
                // The expected status follows the same rule as the theory above. An approved swap
                // becomes CancelRequested, and any other swap becomes Cancelled.
                var becomes = Store.CodeTitle(swap.Approved) == "Approved" ? "CancelRequested" : "Cancelled";
                Do(host, "click " + Cancel + " in row " + Array.FindIndex(Items(List(host, "DetailsListView")), i => ((ShiftSwapExtension)i).ShiftSwapId == swap.ShiftSwapId));
                Do(host, "answer Yes");
                Assert.True(host.RunUntil(() => Items(List(host, "DetailsListView")).Cast<ShiftSwapExtension>().Any(s => s.ShiftSwapId == swap.ShiftSwapId && s.Status == becomes)));
                // SwapOfRavi runs again after the cancel. If the cancelled swap was pending, it
                // now counts as Cancelled, so a different swap is opened for editing.
                Do(host, "click " + Edit + " in row " + Array.FindIndex(Items(List(host, "DetailsListView")), i => ((ShiftSwapExtension)i).ShiftSwapId == SwapOfRavi("Rejected", "Pending").ShiftSwapId));
                Shows<ApplyShiftSwapPage>(host);

                Do(host, "back");
                Shows<ShiftSwapPage>(host);

                // Only the row's controls that are shown are kept, so hidden labels or buttons in
                // the cell template do not count.
                var row = Driver.Descendants(CellOf(List(host, "DetailsListView"), i => ((ShiftSwapExtension)i).ShiftSwapId == swap.ShiftSwapId)).Where(Driver.Shown).ToList();
                Assert.Contains(row.OfType<Label>(), l => l.Text == becomes);
                // Both the edit and the cancel buttons are expected, in that order, after the
                // platform back.
                Assert.Equal(new[] { Edit, Cancel }, row.OfType<Button>().Select(b => b.Text).Where(t => t == Edit || t == Cancel));
            }
        }

        [Fact]
        public void AnEditedSwapIsSentAgainForApproval()
        {
            using (var host = SwapsOfRavi())
            {
                var swap = SwapOfRavi("Rejected", "Pending");
                // The target shift belongs to employee 6 in the current month and falls on a date
                // other than the swap's present one, so saving really changes SwapId.
                var swapTo = Store.Shifts.First(s => s.EmployeeId == 6 && s.Date.Month == DateTime.Now.Month && s.Date != swap.SwapTo);
                Do(host, "click " + Edit + " in row " + Array.FindIndex(Items(List(host, "DetailsListView")), i => ((ShiftSwapExtension)i).ShiftSwapId == swap.ShiftSwapId));
                Shows<ApplyShiftSwapPage>(host);

                host.ShownPage.FindByName<DatePicker>("endDatePicker").Date = swapTo.Date;
                Do(host, "click Apply");

                Message(host, "", "Applied ShiftSwap Successfully");
                var saved = Store.ShiftSwaps.Single(s => s.ShiftSwapId == swap.ShiftSwapId);
                // The edit keeps the swap's own Date, points SwapId at the new shift and returns
                // the status to Pending.
                Assert.Equal(("Pending", swap.Date, swapTo.ShiftId), (Store.CodeTitle(saved.Approved), saved.Date, saved.SwapId));
                Shows<HomePage>(host);
            }
        }

        [Theory]
        [InlineData("partner")]
        [InlineData("taken")]
        public void AnInvalidSwapIsRefusedAndTheAppShowsWhy(string fault)
        {
            using (var host = SwapsOfRavi())
            {
                var swap = SwapOfRavi("Rejected", "Pending");
                Do(host, "click " + Edit + " in row " + Array.FindIndex(Items(List(host, "DetailsListView")), i => ((ShiftSwapExtension)i).ShiftSwapId == swap.ShiftSwapId));
                Shows<ApplyShiftSwapPage>(host);
                // Waits until the form has loaded the swap's colleague into the picker, before any
                // date is changed.
                Assert.True(host.RunUntil(() => host.ShownPage.FindByName<Picker>("EmployeePicker").SelectedItem != null));
                // Takes the first of days 1–28 of this month on which employee 6 has no shift.
                // Stopping at 28 keeps every date valid in any month. First throws if there is no
                // such day.
                var noShift = Enumerable.Range(1, 28).Select(d => new DateTime(DateTime.Now.Year, DateTime.Now.Month, d))
                    .First(d => !Store.Shifts.Any(s => s.EmployeeId == 6 && s.Date == d));

                if (fault == "partner")
                {
                    // The colleague's shifts are checked on the form, before anything is sent.
                    host.ShownPage.FindByName<DatePicker>("endDatePicker").Date = noShift;
                    Assert.Equal("Selected Employee Don't have Shift on the Selected Date", host.ShownPage.FindByName<Label>("ToDateError").Text);
                    Assert.False(host.ShownPage.FindByName<Button>("ButtonApply").IsEnabled);
                }
                else
                {
                    // Another swap of employee 3 that is Pending, Approved or CancelRequested
                    // blocks its shift. Moving the start date onto that swap's date makes the
                    // submit fail.
                    host.ShownPage.FindByName<DatePicker>("startDatePicker").Date = Store.ShiftSwaps.First(s => s.EmployeeId == 3 && s.ShiftSwapId != swap.ShiftSwapId
                        && new[] { "Pending", "Approved", "CancelRequested" }.Contains(Store.CodeTitle(s.Approved))).Date;
                    Do(host, "click Apply");
                    Message(host, "Unable to Apply ShiftSwap", "A swap of this shift is already requested");
                }
                // In both cases the stored swap keeps its old SwapTo, and the form stays open.
                Assert.Equal(swap.SwapTo, Store.ShiftSwaps.Single(s => s.ShiftSwapId == swap.ShiftSwapId).SwapTo);
                Assert.IsType<ApplyShiftSwapPage>(host.ShownPage);
            }
        }

        [Fact]
        public void ApplyNowOpensANewShiftSwapThatWaitsForApproval()
        {
            using (var host = Ravi())
            {
                var count = Store.ShiftSwaps.Count;
                Do(host, "click Apply Now");
                // Picks the ShiftSwap answer from the prompt that Apply Now opens.
                Do(host, "answer ShiftSwap");
                Shows<ApplyShiftSwapPage>(host);
                // The pickers are filled asynchronously, so the picks wait until the projects have
                // loaded.
                Assert.True(host.RunUntil(() => host.ShownPage.FindByName<Picker>("ProjectPicker").Items.Count > 0));

                Do(host, "pick ProjectPicker Atlas - Support Desk", "pick EmployeePicker Sunil Verma");
                // No date picked yet: both show blank and Apply waits for them.
                Assert.Equal<(DateTime?, DateTime?, bool)>((null, null, false), (host.ShownPage.FindByName<CustomDatePicker>("startDatePicker").NullableDate,
                    host.ShownPage.FindByName<CustomDatePicker>("endDatePicker").NullableDate, host.ShownPage.FindByName<Button>("ButtonApply").IsEnabled));
                // From is a free shift day of the applicant (3) and to is a free shift day of the
                // chosen colleague (6).
                var from = FreeShiftDay(3);
                var to = FreeShiftDay(6);
                host.ShownPage.FindByName<DatePicker>("startDatePicker").Date = from;
                host.ShownPage.FindByName<DatePicker>("endDatePicker").Date = to;
                Do(host, "click Apply");

                Message(host, "", "Applied ShiftSwap Successfully");
                var added = Store.ShiftSwaps.Last();
                Assert.Equal(count + 1, Store.ShiftSwaps.Count);
                // ShiftSwapPerson holds the colleague's employee id, and the new row starts as
                // Pending.
                Assert.Equal((3, 6, from, to, "Pending"), (added.EmployeeId, added.ShiftSwapPerson, added.Date, added.SwapTo, Store.CodeTitle(added.Approved)));
            }
        }

        [Fact]
        public void ApplyNowFillsInAndSubmitsAWeeksTimesheet()
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                Do(host, "click Apply Now");
                Do(host, "answer TimeSheet");
                Shows<ApplyTimeSheetPage>(host);
                Assert.True(host.RunUntil(() => host.ShownPage.FindByName<Picker>("ProjectPicker").Items.Count > 0));

                Do(host, "pick ProjectPicker Beacon - Mobile App");
                // A date two months ahead is used for the week, and Apply then lists 7 day rows.
                host.ShownPage.FindByName<DatePicker>("timeSheetDatePicker").Date = DateTime.Today.AddMonths(2);
                Do(host, "click Apply");
                var list = List(host, "TimeSheetItemsListView");
                Assert.Equal(7, Items(list).Length);
                var day = Items(list).Cast<TimeSheetDisplayData>().First(d => d.Enable);
                // 8.00, cleared, then 8.00 again.
                var hours = "pick #" + (2 + Array.IndexOf(Items(list), day));
                Do(host, hours + " 8.00", hours + " Clear", hours + " 8.00");
                Do(host, "click Submit", "answer Yes");

                Message(host, "", "TimeSheet Submitted Successfully");
                // Display rows carry the date as text, so it is parsed with the current culture to
                // match the stored entry of employee 4.
                var row = Store.TimeSheets.Single(t => t.EmployeeId == 4 && t.Date == DateTime.Parse(day.Date));
                Assert.Equal((8f, true, "Pending"), (row.Hours, row.Submitted, Store.CodeTitle(row.Approved)));
                Assert.Contains("ApplyTimeSheet", Store.Mails.Last().Route);
            }
        }

        [Fact]
        public void TheTimesheetListShowsTheLatestEntriesUnderTheirProject()
        {
            using (var host = Opened<TimeSheetPage>(Ravi(), "TimeSheet"))
            {
                // Expected rows are the ten latest entries of employee 3, ordered by date and then
                // by id. Flattening the groups in their shown order must give the same sequence.
                var latest = Store.TimeSheets.Where(t => t.EmployeeId == 3).OrderByDescending(t => t.Date).ThenBy(t => t.TimeSheetId).Take(10).ToList();
                var groups = Items(List(host, "TimeSheetItemsListView")).Cast<TimeSheetsList>().ToList();

                Assert.Equal("Atlas - Support Desk", groups[0].Project);
                Assert.Equal(latest.Select(t => t.TimeSheetId), groups.SelectMany(g => g).Select(t => t.TimeSheetId));
            }
        }

        [Theory]
        [InlineData("Month")]
        [InlineData("Status")]
        public void AFilterChosenInThePopupNarrowsTheListAndClearingItShowsAllAgain(string group)
        {
            using (var host = Opened<AttendancePage>(SignedIn("manager@example.com", "Manager#1"), "Attendance"))
            {
                // The month case picks last month's name in the current culture, so the picked
                // text follows the culture the tests run under. Only Month is compared, so the
                // year is ignored.
                var month = DateTime.Now.AddMonths(-1).Month;
                var choice = group == "Month" ? CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month) : "Rejected";
                var mine = Store.Attendances.Where(a => a.EmployeeId == 2).OrderByDescending(a => a.Date).ToList();
                var list = List(host, "AttendanceItemsListView");
                Func<int[]> shown = () => Items(list).Cast<Attendance>().Select(a => a.AttendanceId).ToArray();

                Do(host, "click Filter");
                // The popup is identified as the list view whose items include FilterGroup
                // entries.
                var filters = Driver.Descendants(host.ShownPage).OfType<ListView>().Single(l => l.ItemsSource is IEnumerable groups && groups.OfType<FilterGroup>().Any());
                Assert.True(Driver.Shown(filters));
                Do(host, "pick Select " + group + " " + choice);
                Do(host, "click Apply Filter");

                // After Apply Filter, the list shows the first ten matching days, newest first,
                // and the popup closes.
                Assert.Equal(mine.Where(a => group == "Month" ? a.Date.Month == month : Store.CodeTitle(a.Approved) == choice).Take(10).Select(a => a.AttendanceId), shown());
                Assert.False(Driver.Shown(filters));

                Do(host, "click Filter");
                Do(host, "click Clear Filter");
                // Clear Filter brings back the first ten unfiltered days.
                Assert.Equal(mine.Take(10).Select(a => a.AttendanceId), shown());
            }
        }
    }
}
