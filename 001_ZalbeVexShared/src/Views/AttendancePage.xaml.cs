/*
 * Shows a paged list of attendance records that grows as the user scrolls. Each page is fetched
 * through the register manager using the page's filter, ten records at a time, and appended to the
 * view model's Attendances collection. The view model's HasNext flag decides whether another page
 * can be requested. When the last loaded item scrolls into view, the next page is loaded. Applying
 * or clearing the filter starts over from page one with a new view model and rebinds the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Portal.Microservices.Register.Core.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttendancePage : BasePage
    {
        IRegisterManager _registerManager;
        RegisterPageViewModel vm;

        public AttendancePage()
        {
            vm = new RegisterPageViewModel();
            InitializeComponent();
        }
        public AttendancePage(RegisterPageViewModel viewModel)
        {
            _registerManager = ServiceLocator.Resolve<IRegisterManager>();

            vm = viewModel;
            BindingContext = vm;
            InitializeComponent();
            // Setting SelectedItem back to null after a tap leaves the row unhighlighted; a tap
            // with no item is ignored.
            AttendanceItemsListView.ItemTapped += (object sender, ItemTappedEventArgs e) =>
            {
                if (e.Item == null)
                    return;
                ((ListView)sender).SelectedItem = null;
            };

             AttendanceItemsListView.ItemAppearing += async (object sender, ItemVisibilityEventArgs e) =>
            {
                //Pagination on List View
                if (IsBusy || vm.Attendances.Count is 0)
                    return;
                // A fetch starts only when the item appearing has the same AttendanceId as the
                // last loaded item, and IsBusy stops a second fetch while one is running.
                var myitem = e.Item as Attendance;
                var lastItem = vm.Attendances[vm.Attendances.Count - 1] as Attendance;
                 if (myitem.AttendanceId != lastItem.AttendanceId)
                {
                    return;
                }

                await LoadMoreItems();
            };

            PageType = "Attendance";
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await EnableFilter();
        }
        /// <summary>
        /// PageNumber is incremented before fetching, so with page 1 loaded and HasNext true, page
        /// 2 is requested; nothing happens when HasNext is false.
        /// </summary>
        async Task LoadMoreItems()
        {
            if (vm.HasNext)
            {
                ShowListLoader();
                IsBusy = true;
                vm.PageNumber++;
                await GetData(true);
                IsBusy = false;
                HideListLoader();
            }
        }
         public override async Task ApplyFilterTapped(object sender,EventArgs args)
        {
            HideFilterPopup();
            await base.ApplyFilterTapped(sender,args);
            MarkPageBusy();
            // A fresh view model resets paging to page 1 with an empty collection, so rows from
            // the previous filter are not mixed into the new results.
            vm = new RegisterPageViewModel();
            vm.PageNumber = 1;
            vm.Attendances = new System.Collections.ObjectModel.ObservableCollection<Attendance>();
            filter.Search = true;
            await GetData();
            MarkPageFree();
        }
        public override async Task ClearFilterTapped(object sender,EventArgs args)
        {
            HideFilterPopup();
            await base.ClearFilterTapped(sender,args);
            MarkPageBusy();
            vm = new RegisterPageViewModel();
            vm.PageNumber = 1;
            vm.Attendances = new System.Collections.ObjectModel.ObservableCollection<Attendance>();
            vm.PageNumber = 1;
            await GetData();
            MarkPageFree();
        }
        async Task GetData(bool isLoadMoreItems = false)
        {
            // Requests page PageNumber with a page size of 10 for the current user.
            var data = await _registerManager.Attendance(filter, vm.PageNumber, 10, App.UserId);
            data.attendanceList.ToList().ForEach(a =>
            {
                vm.Attendances.Add(a);
            });
            int totalItems = data.attendanceList.TotalItemCount;

            if (data.attendanceList.HasPreviousPage)
                vm.HasPrevious = true;
            else
                vm.HasPrevious = false;

            if (data.attendanceList.HasNextPage)
                vm.HasNext = true;
            else
                vm.HasNext = false;

            // When loading more, items go into the collection already bound, which is an
            // ObservableCollection and so updates the list; otherwise the list is pointed at the
            // new collection.
            if (!isLoadMoreItems)
            {
                AttendanceItemsListView.ItemsSource = vm.Attendances;
            }
        }
    }
}
