/*
 * Shows the current user's shifts in a list and loads them from the register manager ten at a
 * time, adding each page to the view model's collection. The constructor that takes a view model
 * sets up the list events. A tap clears the selection, and when the last loaded row appears the
 * next page is loaded, with IsBusy preventing overlapping loads. Applying or clearing a filter
 * starts again from page one with a new view model. The swap button loads the first page of shift
 * swaps and pushes a swap page onto the main page's detail navigation.
 */
#pragma warning disable 114
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.Views.Register;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShiftPage: BasePage
    {
        private RegisterPageViewModel vm;
        private IRegisterManager _registerManager = ServiceLocator.Resolve<IRegisterManager>();
        public ShiftPage()
        {
            InitializeComponent();
        }

        public ShiftPage(RegisterPageViewModel viewModel)
        {
            InitializeComponent();
            vm = viewModel;
            BindingContext = vm;

            ShiftItemsListView.ItemTapped += (sender, e) =>
            {
                // Setting SelectedItem to null removes the selection highlight after each tap.
                if (e.Item == null)
                    return;
                ((ListView)sender).SelectedItem = null;
            };

            ShiftItemsListView.ItemAppearing += async (sender, e) =>
            {
                if (IsBusy || vm.Shifts.Count == 0)
                    return;
                // Rows are matched by ShiftId against the last loaded shift. With ten shifts
                // loaded, the row at index 9 appearing requests page 2.
                if ((e.Item as Shift).ShiftId == vm.Shifts[vm.Shifts.Count - 1].ShiftId)
                    await LoadMoreItems();

            };

            this.PageType = "Shift";

            ShiftSwap.Clicked += async (sender, e) => {
                MarkPageBusy();
                // Asks for page 1, ten items, with an empty default filter.
                var shifts = await _registerManager.ShiftSwap(new FiltersModel(), 1, 10,App.UserId);
                var shiftSwap = new ShiftSwapPage(shifts, false);

                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(shiftSwap);
                MarkPageFree();
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await EnableFilter();
        }

        private async Task LoadMoreItems()
        {

            if (vm.HasNext)
            {

                ShowListLoader();
                IsBusy = true;
               
                // The page number goes up before fetching, so GetData requests the following page,
                // for example page 2 after page 1.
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
            // Results go into a new view model, and GetData(false) rebinds the list to its
            // collection.
            vm = new RegisterPageViewModel();
            vm.PageNumber = 1;
            filter.Search = true;
            await GetData(false);
            MarkPageFree();
        }
        public override async Task ClearFilterTapped(object sender, EventArgs args)
        {
            HideFilterPopup();
            await base.ClearFilterTapped(sender, args);

            MarkPageBusy();
            vm = new RegisterPageViewModel();
            vm.PageNumber = 1;
            await GetData(false);
            MarkPageFree();
        }

        private async Task GetData(bool isLoadMoreItems)
        {
            var data = await _registerManager.Shift(filter, vm.PageNumber, 10,App.UserId);
            // The collection is created only when missing and otherwise only added to, so every
            // page builds up in one list.
            vm.Shifts = vm.Shifts == null ? new System.Collections.ObjectModel.ObservableCollection<Shift>() : vm.Shifts;
            data.Shifts.ToList().ForEach(a=> vm.Shifts.Add(a));
            int totalcount = data.Shifts.TotalItemCount;
            if(data.Shifts.HasPreviousPage)
            {
                vm.HasPrevious = true;
            }
            else
            {
                vm.HasPrevious = false;
            }

            if (data.Shifts.HasNextPage)
            {
                vm.HasNext = true;
            }

            else
            {

                vm.HasNext = false;
            }

            // Only a fresh load sets ItemsSource. Later pages reach the screen through the
            // ObservableCollection that is already bound.
            if(!isLoadMoreItems)
                ShiftItemsListView.ItemsSource = vm.Shifts;
        }

    }

}
