/*
 * Shows a paged list of food coupons, fetching ten at a time from the food coupon manager with the
 * page's filter and the current user id. The view-model constructor binds the list to the view
 * model's coupon collection. When the last loaded coupon scrolls into view and no load is running,
 * the next page is fetched and appended. Applying or clearing the filter swaps in a fresh view
 * model, restarts at page 1 and rebinds the list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CouponViewModel = ZalbeVex.Shared.ViewModels.CouponViewModel;

namespace ZalbeVex.Shared.Views.Coupons {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FoodCoupon : BasePage {
        private readonly IFoodCouponManager _foodCouponManager =
            ServiceLocator.Resolve<IFoodCouponManager>();

        private readonly ICodesManager _codesManager =
           ServiceLocator.Resolve<ICodesManager>();

        public FoodCoupon() {
            InitializeComponent();
            // Clearing the selection after a tap lets the same row be tapped again.
            FoodCouponListView.ItemTapped += (sender, e) => {
                if (e.Item == null)
                    return;
                ((ListView)sender).SelectedItem = null;
            };

            FoodCouponListView.ItemAppearing += async (sender, e) => {
                if (IsBusy || vm.Coupon.Count == 0)
                    return;
                // Load-more fires only when the appearing item is the last loaded one. For
                // example, with 10 coupons loaded, the 10th appearing requests page 2.
                if ((e.Item as Coupon).CouponId == vm.Coupon[vm.Coupon.Count - 1].CouponId) {
                    await LoadMoreItems();
                }
            };

            PageType = "FoodCoupons";
        }

        private CouponViewModel vm;

        protected override async void OnAppearing() {
            base.OnAppearing();
            await EnableFilter();
        }

        public FoodCoupon(CouponViewModel viewModel) {
            filter = new FiltersModel();
            InitializeComponent();
            vm = viewModel;
            FoodCouponListView.ItemsSource = vm.Coupon;
            BindingContext = vm;

            FoodCouponListView.ItemTapped += (sender, e) => {
                if (e.Item == null)
                    return;
                ((ListView)sender).SelectedItem = null;
            };

            FoodCouponListView.ItemAppearing += async (sender, e) => {
                if (IsBusy || vm.Coupon.Count == 0)
                    return;
                if ((e.Item as Coupon).CouponId == vm.Coupon[vm.Coupon.Count - 1].CouponId) {
                    await LoadMoreItems();
                }
            };

            PageType = "FoodCoupons";
        }

        /// <summary>
        /// IsBusy is set before the await, so ItemAppearing events raised during the fetch return
        /// early instead of requesting the same page twice. PageNumber is incremented first because
        /// GetData reads it.
        /// </summary>
        private async Task LoadMoreItems() {
            if (vm.HasNext) {
                ShowListLoader();
                IsBusy = true;
                vm.PageNumber = vm.PageNumber + 1;
                await GetData(true);
                IsBusy = false;
                HideListLoader();
            }
        }

        public override async Task ApplyFilterTapped(object sender, EventArgs args) {
            HideFilterPopup();
            await base.ApplyFilterTapped(sender, args);
            MarkPageBusy();
            // A new view model drops the earlier pages, so filtered results start from an empty
            // list rather than appending to old ones.
            vm = new CouponViewModel();
            vm.PageNumber = 1;
            filter.Search = true;
            await GetData(false);
            MarkPageFree();
        }

        private async Task GetData(bool isLoadMoreItems) {
            var result =
                await _foodCouponManager.FoodCoupons(filter, vm.PageNumber, 10, App.UserId);

            // The collection is created on first use so the Add below has a target.
            vm.Coupon = vm.Coupon == null ? new System.Collections.ObjectModel.ObservableCollection<Coupon>() : vm.Coupon;

            // Items are appended, so successive pages accumulate in one collection.
            result.coupon.ToList().ForEach(a => { vm.Coupon.Add(a); });

            int count = result.coupon.TotalItemCount;

            if (result.coupon.HasPreviousPage) {
                vm.HasPrevious = true;
            }
            else {
                vm.HasPrevious = false;
            }

            // HasNext is the flag LoadMoreItems checks before fetching another page.
            if (result.coupon.HasNextPage) {
                vm.HasNext = true;
            }
            else {
                vm.HasNext = false;
            }

            if (result.coupon.HasPreviousPage) {
                vm.HasPrevious = true;
            }
            else {
                vm.HasPrevious = false;
            }

            // On load-more, the list is already bound to this observable collection, so added
            // items show without rebinding. After a filter change the view model is new, so the
            // list must be pointed at its collection.
            if (!isLoadMoreItems) {
                FoodCouponListView.ItemsSource = vm.Coupon;
            }
        }

        public override async Task ClearFilterTapped(object sender, EventArgs args) {
            HideFilterPopup();
            await base.ClearFilterTapped(sender, args);
            MarkPageBusy();
            vm = new CouponViewModel();
            vm.PageNumber = 1;
            await GetData(false);
            MarkPageFree();
        }
    }
}
