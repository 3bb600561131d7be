/*
 * Shows the current user's timesheets as a list grouped by project and fetches them from the
 * register manager ten entries per page. The constructor that takes a view model wires the list
 * events. When the last entry of the last group appears, the next page is fetched and appended.
 * Applying or clearing the filter replaces the view model with an empty one at page one, reloads,
 * and rebinds the list.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeSheetPage : BasePage
    {
        private IRegisterManager _registerManager;
        RegisterPageViewModel vm;

        public TimeSheetPage()
        {
            InitializeComponent();
        }

        public TimeSheetPage(RegisterPageViewModel viewModel)
        {
            _registerManager = ServiceLocator.Resolve<IRegisterManager>();
            InitializeComponent();

            vm = viewModel;
            BindingContext = vm;

            TimeSheetItemsListView.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                    return;
                ((Xamarin.Forms.ListView)sender).SelectedItem = null;
            };

            TimeSheetItemsListView.ItemAppearing += async (sender, e) =>
            {
                // Skips while a page load is running, because IsBusy is set in LoadMoreItems; an
                // empty collection must also return here, since the next line indexes its last
                // group.
                if (IsBusy || vm.TimeSheets.Count == 0)
                    return;

                var item = e.Item as TimeSheets;
                // The last group's last TimeSheetId marks the end of the list; with groups A and
                // B, only B's final entry triggers paging.
                var lastAppearing = vm.TimeSheets[vm.TimeSheets.Count - 1].Select(x => x.TimeSheetId).LastOrDefault();
                if (item != null && item.TimeSheetId == lastAppearing)
                    await LoadMoreItems();
            };
            PageType = "TimeSheet";
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await EnableFilter();
        }

        async Task LoadMoreItems( )
        {
            if (vm.HasNext)
            {
                ShowListLoader();
                IsBusy = true;
                // The page number is advanced first because GetData reads vm.PageNumber for its
                // request.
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
            // The fresh view model discards loaded pages so the filtered results start again at
            // page one.
            vm = new RegisterPageViewModel { PageNumber = 1, TimeSheets = new ObservableCollection<TimeSheetsList>() };
            filter.Search = true;
            await GetData(false);
            MarkPageFree();
        }

        public override async Task ClearFilterTapped(object sender, EventArgs args)
        {
            HideFilterPopup();
            await base.ClearFilterTapped(sender, args);
            MarkPageBusy();
            vm = new RegisterPageViewModel { PageNumber = 1, TimeSheets = new ObservableCollection<TimeSheetsList>() };
            await GetData(false);
            MarkPageFree();
        }

        async Task GetData(bool isLoadMoreItems)
        {
            TimeSheetViewModel result = await _registerManager.TimeSheet(filter, vm.PageNumber, 10, App.UserId);
            var list = result.TimeSheets.GroupBy(p => p.ProjectCode, (key, g) => new { Project = key, TimeSheets = g.ToList() }).ToList();
            foreach (var item in list)
            {
                TimeSheetsList timeSheets = new TimeSheetsList(item.TimeSheets)
                {
                    Project = result.Codes.Where(c => c.CodeId == item.Project).Select(y => y.Title + " - " + y.Data).FirstOrDefault()
                };
                // A project whose entries span two pages shows up as two separate groups.
                vm.TimeSheets.Add(timeSheets);
            }

            var count = result.TimeSheets.TotalItemCount;

            if (result.TimeSheets.HasPreviousPage)
                vm.HasPrevious = true;
            else
                vm.HasPrevious = false;

            if (result.TimeSheets.HasNextPage)
                vm.HasNext = true;
            else
                vm.HasNext = false;

            // Later pages need no rebinding because they are added to the ObservableCollection
            // already bound to the list.
            if (!isLoadMoreItems)
                TimeSheetItemsListView.ItemsSource = vm.TimeSheets;
        }
    }
}
