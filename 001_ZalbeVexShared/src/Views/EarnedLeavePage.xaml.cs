/*
 * Shows a paged list of either earned leave records or adjustments for the current user, chosen by
 * the view model's LeaveType when the page is built. Data comes from the register manager twenty
 * records at a time and is appended to the view model's observable collections, which the list
 * view is bound to. Scrolling to the last shown item requests the next page, while applying or
 * clearing the filter resets paging to page one and rebinds the list. The scroll handlers and the
 * fetch code share IsBusy and the view model's PageNumber and HasNext.
 */
namespace ZalbeVex.Shared.Views
{    
    using ZalbeVex.Shared.Helper;
    using ZalbeVex.Shared.Managers;
    using ZalbeVex.Shared.ViewModels;
    using Portal.Gateways.Users.Core.Models;
    using Portal.Microservices.Register.Core.Models;
    using Portal.Shared.Core.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EarnedLeavePage : BasePage
    {
        DashboardDetailViewModel vm;
        IRegisterManager _registerManager = ServiceLocator.Resolve<IRegisterManager>();
        ICodesManager _codesManager = ServiceLocator.Resolve<ICodesManager>();

        public EarnedLeavePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The filter must exist before any fetch, and the list kind chosen here also fixes
        /// PageType, which GetData reads on every later fetch.
        /// </summary>
        public EarnedLeavePage(DashboardDetailViewModel viewModel)
        {
            filter = new FiltersModel();
            InitializeComponent();
            vm = viewModel;
            BindingContext = vm;
            if (vm.LeaveType == "EL")
            {
                EarnedRateListView.ItemsSource = vm.EarnedLeaves;
                EarnedRateListView.ItemAppearing += async (sender, e) =>
                {
                    if (IsBusy)
                        return;

                    if (vm.EarnedLeaves.Count == 0)
                        return;

                    // Only the last item in the collection, matched by id, triggers a load; with
                    // 20 items shown, item 20 appearing fetches page 2.
                    if ((e.Item as EarnedLeave).EarnedLeaveId == vm.EarnedLeaves[vm.EarnedLeaves.Count - 1].EarnedLeaveId)
                    {
                        await LoadMoreItems(true);
                    }
                };
            }
            else
            {
                EarnedRateListView.ItemsSource = vm.Adjustments;
                EarnedRateListView.ItemAppearing += async (sender, e) =>
                {
                    if (IsBusy)
                        return;

                    if (vm.Adjustments.Count == 0)
                        return;

                    if ((e.Item as Adjustment).AdjustmentId == vm.Adjustments[vm.Adjustments.Count - 1].AdjustmentId)
                    {
                        await LoadMoreItems(false);
                    }
                };
            }
            EarnedRateListView.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                {
                    return;
                }
                //Deselect Item
                ((ListView)sender).SelectedItem = null;
            };

            PageType = vm.LeaveType == "EL" ? "DashboardDetails" : "Adjustments";
            Title = vm.Title;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();           
            await EnableFilter();
        }

        async Task LoadMoreItems(bool IsEarnedLeave)
        {
            // HasNext comes from the last fetched page, so nothing is requested once the final
            // page has arrived.
            if (vm.HasNext == true)
            {
                ShowListLoader();

                // Setting IsBusy before the await makes the ItemAppearing handlers return early,
                // so the last item appearing again during the fetch does not request the same page
                // twice.
                IsBusy = true;
                // The page number is advanced before fetching; with page 1 loaded, this asks for
                // page 2, records 21 to 40.
                vm.PageNumber = vm.PageNumber + 1;

                await GetData(true);

                IsBusy = false;

                HideListLoader();
            }
        }
        public override async Task ApplyFilterTapped(object sender, EventArgs args)
        {
            HideFilterPopup();
            await base.ApplyFilterTapped(sender, args);

            MarkPageBusy();

            // New empty collections drop earlier results so filtered data starts from page one;
            // the list stays bound to the old collections until GetData rebinds it.
            vm.EarnedLeaves = new System.Collections.ObjectModel.ObservableCollection<EarnedLeave>();
            vm.Adjustments = new System.Collections.ObjectModel.ObservableCollection<Adjustment>();
           
            vm.PageNumber = 1;
            filter.Search = true;
            await GetData();

            MarkPageFree();
        }
        private async Task GetData(bool isLoadMoreItems = false)
        {
            List<string> Categories = new List<string>() {
                    "Leave Type",
                    "ApprovalStatus"
                };
            // The earned leave code id is looked up by title among the leave type and approval
            // status codes on every call, including the adjustments branch, which does not use it.
            Guid earnedLeaveCodeGuid = (await _codesManager.GetByCategories(Categories, true)).Where(c => c.Title == "Earned Leave").Select(s => s.CodeId).FirstOrDefault();
            if (PageType == "DashboardDetails")
            {
                LeaveViewModel earnedLeaves = await _registerManager.DashboardDetails(filter: filter, pageNumber: vm.PageNumber, 20, App.UserId, leaveType: earnedLeaveCodeGuid);
                // Results are appended to the existing collection so loaded pages accumulate; a
                // null collection is first replaced with an empty one.
                vm.EarnedLeaves = vm.EarnedLeaves == null ? new System.Collections.ObjectModel.ObservableCollection<EarnedLeave>() : vm.EarnedLeaves;
                earnedLeaves.EarnedLeaves.ToList().ForEach(a =>
                {
                    vm.EarnedLeaves.Add(a);
                });
                if (earnedLeaves.EarnedLeaves.HasNextPage == true)
                {
                    vm.HasNext = true;
                }
                else
                {
                    vm.HasNext = false;
                }

                if (earnedLeaves.EarnedLeaves.HasPreviousPage == true)
                {
                    vm.HasPrevious = true;
                }
                else
                {
                    vm.HasPrevious = false;
                }
                // If it is not loading more items - refresh source
                if (!isLoadMoreItems)
                {
                    // Rebinding is needed after a reset because ApplyFilterTapped and
                    // ClearFilterTapped assign new collections; when loading more, the bound
                    // collection is the same object and its change notifications update the list.
                    EarnedRateListView.ItemsSource = vm.EarnedLeaves;
                }
            }
            else
            {
                // Same page size of 20 as the earned leave branch, so paging steps match in both
                // views.
                DashBoardViewModel adjustments = await _registerManager.Adjustments(filter:filter, App.UserId, vm.PageNumber, 20);

                vm.Adjustments = vm.Adjustments == null ? new System.Collections.ObjectModel.ObservableCollection<Adjustment>() : vm.Adjustments;
                adjustments.Adjustments.ToList().ForEach(a =>
                {
                    vm.Adjustments.Add(a);
                });
                if (adjustments.Adjustments.HasNextPage == true)
                {
                    vm.HasNext = true;
                }
                else
                {
                    vm.HasNext = false;
                }

                if (adjustments.Adjustments.HasPreviousPage == true)
                {
                    vm.HasPrevious = true;
                }
                else
                {
                    vm.HasPrevious = false;
                }

                // If it is not loading more items - refresh source
                if (!isLoadMoreItems)
                {
                    EarnedRateListView.ItemsSource = vm.Adjustments;
                }
            }
        }
        public override async Task ClearFilterTapped(object sender, EventArgs args)
        {
            HideFilterPopup();
            await base.ClearFilterTapped(sender, args);

            MarkPageBusy();
            // A fresh view model drops the loaded collections and paging state; GetData still
            // branches on PageType, so the page keeps showing the same kind of records.
            vm = new DashboardDetailViewModel();
            vm.PageNumber = 1;
            await GetData();

            MarkPageFree();
        }
    }
}
