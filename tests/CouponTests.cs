/*
 * Signs in as different employees and checks the food coupon pages and the investment declaration
 * against the gateway's Store. Tests that seed coupons or change coupon criteria undo it in
 * finally blocks, since that Store serves the whole run. The coupon list test checks its counts,
 * its first page, the loading of further rows when a cell appears, and the status filter. The
 * apply tests open the apply page directly and check either the coupon filed or the message that
 * refuses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Xamarin.Forms;
using Xunit;
using ZalbeVex.Host;
using ZalbeVex.Shared;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.ViewModels.Finance;
using ZalbeVex.Shared.Views;
using ZalbeVex.Shared.Views.Account;
using ZalbeVex.Shared.Views.Coupons;
using ZalbeVex.Shared.Views.Finance;
using CouponViewModel = ZalbeVex.Shared.ViewModels.CouponViewModel;
using FoodCouponPage = ZalbeVex.Shared.Views.Coupons.FoodCoupon;

namespace Portal.Tests
{
    public class CouponTests : AppTest
    {

        /// <summary>
        /// Opens the apply page as Apply Now does and waits for its criteria check.
        /// </summary>
        private static ApplyFoodCouponPage ApplyPage(AppHost host)
        {
            // Pushed on the Detail navigation as Apply Now would; the task is dropped and the page
            // is waited on instead.
            var page = new ApplyFoodCouponPage();
            _ = ((MainPage)host.App.MainPage).Detail.Navigation.PushAsync(page);
            // One of the two stacks becomes visible only once the page's criteria check has
            // finished.
            Assert.True(host.RunUntil(() => page.FindByName<StackLayout>("ApplyStack").IsVisible || page.FindByName<StackLayout>("DisableStack").IsVisible));
            return page;
        }

        [Fact]
        public void MyCouponsAreCountedPagedAndFiltered()
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                // Ten approved May coupons for employee 4, ids 1000 to 1009, years 2000 to 2009,
                // enough to run past the first page.
                var extra = Enumerable.Range(0, 10).Select(i => new Coupon { CouponId = 1000 + i, EmployeeId = 4, RequestedNo = 1, EffectiveMonth = "May", EffectiveYear = 2000 + i, ApprovalStatus = Store.CodeId("CouponStatus", "Approved") }).ToList();
                lock (Store.Lock)
                    Store.Coupons.AddRange(extra);
                try
                {
                    var mine = Store.Coupons.Where(c => c.EmployeeId == 4).ToList();
                    var pending = mine.Where(c => Store.CodeTitle(c.ApprovalStatus) == "Pending").ToList();
                    Do(host, "menu Coupon");
                    Shows<FoodCouponPage>(host);
                    var page = (FoodCouponPage)host.ShownPage;
                    var vm = (CouponViewModel)page.BindingContext;
                    var list = page.FindByName<ListView>("FoodCouponListView");
                    // The first page holds 10 coupons, while the three counters cover all of the
                    // employee's coupons.
                    Assert.Equal((mine.Count, mine.Count(c => Store.CodeTitle(c.ApprovalStatus) == "Approved"), pending.Count, 10), (vm.FoodCouponApplied, vm.FoodCouponApproved, vm.FoodCouponPending, vm.Coupon.Count));

                    // Cell 9 is the last of the first page; its appearing asks for the next page,
                    // and the wait ends once every coupon is listed.
                    list.SendCellAppearing(((ITemplatedItemsView<Cell>)list).TemplatedItems[9]);
                    Assert.True(host.RunUntil(() => vm.Coupon.Count == mine.Count));

                    // The filter is set on the page and its tap handler called directly; the Task
                    // it returns tells when the list is refilled.
                    page.filter = new FiltersModel { Status = Store.CodeId("CouponStatus", "Pending") };
                    var applied = page.ApplyFilterTapped(null, EventArgs.Empty);
                    Assert.True(host.RunUntil(() => applied.IsCompleted));
                    // Only pending coupons remain, in the Store's order.
                    Assert.Equal(pending.Select(c => c.CouponId), list.ItemsSource.Cast<Coupon>().Select(c => c.CouponId));
                }
                finally
                {
                    lock (Store.Lock)
                        Store.Coupons.RemoveAll(extra.Contains);
                }
            }
        }

        [Fact]
        public void ApplyingForAFoodCouponFilesItPendingForThisMonth()
        {
            // Month name in the current culture, compared with the Store's EffectiveMonth strings.
            var month = DateTime.Now.ToString("MMMM");
            try
            {
                using (var host = SignedIn("ravi@example.com", "Ravi#1"))
                {
                    var page = ApplyPage(host);
                    // Single: the Store must hold exactly one criteria row for this month and
                    // year.
                    var criteria = Store.CouponCriteria.Single(c => c.EffectiveMonth == month && c.EffectiveYear == DateTime.Now.Year);
                    // The picker offers one entry for each coupon up to MaximumAllowed.
                    Assert.Equal(criteria.MaximumAllowed, page.FindByName<Picker>("ApplyPicker").Items.Count);

                    // The pick must arrive as RequestedNo 2 on a Pending coupon.
                    Do(host, "pick ApplyPicker 2", "click Apply");

                    Shows<HomePage>(host);
                    Assert.Equal("Applied For Food Coupon Successfully", host.Alerts.Single().Message);
                    var coupon = Store.Coupons.Single(c => c.EmployeeId == 3 && c.EffectiveMonth == month && c.EffectiveYear == DateTime.Now.Year);
                    Assert.Equal((2, "Pending"), (coupon.RequestedNo, Store.CodeTitle(coupon.ApprovalStatus)));
                }
            }
            finally
            {
                // Removes this month's coupon for employee 3 even when an assert failed, so a
                // later run can apply again.
                lock (Store.Lock)
                    Store.Coupons.RemoveAll(c => c.EmployeeId == 3 && c.EffectiveMonth == month && c.EffectiveYear == DateTime.Now.Year);
            }
        }

        [Theory]
        [InlineData("ravi@example.com", "Ravi#1", true, "Apply Food Coupon is not Open Yet. Stay Tuned!!!")]
        [InlineData("priya@example.com", "Priya#1", false, "You have already Applied for Food Coupon")]
        public void ApplyingOutsideTheWindowOrTwiceInAMonthIsRefused(string email, string password, bool notOpenYet, string message)
        {
            using (var host = SignedIn(email, password))
            {
                var criteria = Store.CouponCriteria.Single(c => c.EffectiveMonth == DateTime.Now.ToString("MMMM") && c.EffectiveYear == DateTime.Now.Year);
                var opens = criteria.CouponOpenDate;
                // Last year's coupon for the same month must not count as applied this month, so
                // both cases see it without effect.
                var lastYears = new Coupon { CouponId = 2000, EmployeeId = App.UserId, RequestedNo = 1, EffectiveMonth = criteria.EffectiveMonth, EffectiveYear = criteria.EffectiveYear - 1 };
                lock (Store.Lock)
                    Store.Coupons.Add(lastYears);
                // An open date an hour ahead makes the window not yet open for the first case.
                if (notOpenYet)
                    criteria.CouponOpenDate = DateTime.Now.AddHours(1);
                try
                {
                    var page = ApplyPage(host);

                    Assert.False(page.FindByName<StackLayout>("ApplyStack").IsVisible);
                    Assert.Equal(message, page.FindByName<Label>("DisableText").Text);
                }
                finally
                {
                    // Puts back the shared criteria row and removes the added coupon.
                    criteria.CouponOpenDate = opens;
                    lock (Store.Lock)
                        Store.Coupons.Remove(lastYears);
                }
            }
        }

        [Fact]
        public void TheInvestmentDeclarationGroupsThisYearsDeclarationsBySectionWithTheirCodes()
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                // Row 0 of the Finance list opens the investment declaration.
                Do(host, "menu Finance", "row 0");

                Shows<InvestmentDeclaration>(host);
                var vm = (DeclarationViewModel)host.ShownPage.BindingContext;
                var mine = Store.Declarations.Where(d => d.EmployeeId == 4 && d.Year == DateTime.Now.Year).ToList();
                // A category's section is its code's Data.
                Func<Guid, string> section = id => Store.Codes.Single(c => c.CodeId == id).Data;
                // One group for each distinct section of this year's declarations, in section
                // order.
                Assert.Equal(mine.Select(d => section(d.Category)).Distinct().OrderBy(s => s), vm.DeclarationList.Select(l => l.Section));
                Assert.All(vm.DeclarationList, l => Assert.All(l, d => Assert.Equal(l.Section, section(d.Category))));
                // Category and status titles, joined and sorted, must match the Store's, looked up
                // through the view model's own codes.
                Assert.Equal(mine.Select(d => Store.CodeTitle(d.Category) + Store.CodeTitle(d.Status)).OrderBy(t => t),
                    vm.DeclarationList.SelectMany(l => l).Select(d => vm.Codes.Single(c => c.CodeId == d.Category).Title + vm.Codes.Single(c => c.CodeId == d.Status).Title).OrderBy(t => t));
            }
        }
    }
}
