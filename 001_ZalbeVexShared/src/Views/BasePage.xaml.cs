/*
 * Wraps a page's own content in a shared container and adds a loading overlay, a filter panel, a
 * reason-entry editor and an apply-now action sheet. Derived pages set ChildContent and PageType,
 * then call EnableFilter to build filter groups for that page type. They override
 * ApplyFilterTapped or ClearFilterTapped to react to filter changes, reading the shared filter
 * model that picker selections fold into. The reason editor reports its result through ReasonText
 * and ReasonEditorDone, which callers read after EnableEditorStack opens it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;

using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Helper.Filters;
using ZalbeVex.Shared.PopupHelper;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.Views.Coupons;
using ZalbeVex.Shared.Views.LMS;
using ZalbeVex.Shared.Views.Register;

using Plugin.Connectivity;

using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BaseViewModel = ZalbeVex.Shared.ViewModels.BaseViewModel;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasePage : PopupPage
    {
        /// <summary>
        /// Accumulated filter selections: replaced with an empty model on clear, and rebuilt from
        /// each named picker choice in FilterSelectedIndexChanged.
        /// </summary>
        public FiltersModel filter;
        private ObservableCollection<FilterGroup> _allGroups;
        /// <summary>
        /// Copies of the groups bound to the grouped view, so the view's lists are separate
        /// collections from FilterGroup.All.
        /// </summary>
        private ObservableCollection<FilterGroup> _expandedGroups;
        public BaseViewModel BaseViewModel;
        public string ReasonText;
        /// <summary>
        /// Set true when the editor closes through either OK or Cancel, so a caller can tell the
        /// user finished even when ReasonText is empty.
        /// </summary>
        public bool ReasonEditorDone;
        public BasePage()
        {
            this.filter = new FiltersModel();
            this.BaseViewModel = new BaseViewModel();
            InitializeComponent();
            // The filter popup starts hidden; Filter_OnClicked shows it.
            this.filterPopup.Hide();
            ReasonText = "";
        }

        public View ChildContent
        {
            set
            {
                this.ChildContentContainer.Content = value;
            }
            get
            {
                return this.ChildContentContainer.Content;
            }
        }

        public string PageType { get; set; }

        /// <summary>
        /// Returns false without showing the loader when there is no network connection, so callers
        /// can skip the request. Otherwise it sets IsBusy and shows the loading overlay until
        /// MarkPageFree.
        /// </summary>
        public bool MarkPageBusy()
        {
            if (!CrossConnectivity.Current.IsConnected)
                return false;
            this.IsBusy = true;
            this.loadingStack.IsVisible = true;
            return true;
        }

        public void MarkPageFree()
        {
            this.IsBusy = false;
            this.loadingStack.IsVisible = false;
        }


        public async Task EnableFilter()
        {

            // Must finish before FilterGroup.All is read, since this call builds the static groups
            // for the current PageType.
            await FilterGroup.BuildFilterGroup(PageType);
            _allGroups = FilterGroup.All;
            UpdateFilterListContent();
            FilterStack.IsVisible = true;
            FilterButton.IsVisible = true;
        }
        public void EnableEditorStack(bool enable = true)
        {
            if (enable)
            {
                // Resets earlier input so a stale reason or done flag is not read back.
                this.ReasonText = "";
                ReasonEditorDone = false;
                editorStack.IsVisible = true;
            }
            else
            {
                editorStack.IsVisible = false;
            }
        }
        private async void ReasonEditorTextChanged(object sender, EventArgs e)
        {
            Editor editor = sender as Editor;

            // OK stays disabled until the editor holds at least one character.
            if (editor.Text == "" || editor.Text == null)
            {

                ReasonEditorOkBtn.IsEnabled = false;
            }
            else
            {
                ReasonEditorOkBtn.IsEnabled = true;
            }
        }

        private async void ReasonEditorApplyTapped(object sender, EventArgs e)
        {
            if (ReasonEditor.Text != "" || ReasonEditor.Text != null)
            {

                this.ReasonText = ReasonEditor.Text;
                ReasonEditorDone = true;
                editorStack.IsVisible = false;
            }
        }

        private async void ReasonEditorCancelTapped(object sender, EventArgs e)
        {
            // Cancel clears the text but still marks the editor done, so an empty ReasonText with
            // ReasonEditorDone true means the user declined.
            this.ReasonText = "";
            ReasonEditorDone = true;
            editorStack.IsVisible = false;
        }

        public string GetEditorText()
        {
            return ReasonText;
        }

        public void HideFilterPopup()
        {
            filterPopup.Hide();
        }

        public void HideApplyNow()
        {
            this.ApplyNowStack.IsVisible = false;
        }
        public void Filter_OnClicked(object sender, EventArgs e)
        {
            this.filterPopup.IsVisible = true;
        }
        public void filterPopup_Tapped(object sender, PopupTappedEventArgs e)
        {
            this.filterPopup.IsVisible = false;
        }

        public void UpdateFilterListContent()
        {
            // Builds new group and list objects for each group instead of binding FilterGroup.All
            // directly; for example, two groups of three filters yield two fresh groups, each
            // holding the same three Filter items.
            _expandedGroups = new ObservableCollection<FilterGroup>();
            foreach (var g in _allGroups)
            {
                var FilterGroup = new FilterGroup(g.Title);
                var FilterList = new ObservableCollection<Filter>();
                foreach (var f in g.FilterItem)
                {
                    FilterList.Add(f);
                }
                FilterGroup.FilterItem = FilterList;
                _expandedGroups.Add(FilterGroup);
            }
            FilterGroupedView.ItemsSource = _expandedGroups;
        }

        public virtual async Task ClearFilterTapped(object sender, EventArgs args)
        {
            filter = new FiltersModel();
            // Clearing rebinds the view to the static groups and disables both buttons until a new
            // picker choice re-enables Apply.
            FilterGroupedView.ItemsSource = FilterGroup.All;
            this.ApplyFilterBtn.IsEnabled = false;
            this.ClearFilterBtn.IsEnabled = false;
        }

        public virtual async Task ApplyFilterTapped(object sender, EventArgs args)
        {
            // After applying, Clear becomes available and Apply waits for another selection;
            // overrides add the actual filtering.
            this.ClearFilterBtn.IsEnabled = true;
            this.ApplyFilterBtn.IsEnabled = false;
        }

        private async void ApplyFilterClicked(object sender, EventArgs e)
        {
            await ApplyFilterTapped(sender, e);
        }

        private async void ClearFilterClicked(object sender, EventArgs e)
        {
            await ClearFilterTapped(sender, e);
        }

        protected virtual void RefreshOnAppearing()
        {
        }

        public void FilterSelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = sender as Picker;
            // Ignores events from non-pickers and cleared selections.
            if (picker == null || picker.SelectedItem == null)
                return;
            var selectedFilterItem = (Filter)picker.SelectedItem;
            // Only items with a name change the filter model and enable Apply.
            if (selectedFilterItem.Name != null)
            {
                filter = FilterGroup.BuildFilterModel(selectedFilterItem, filter);
                ApplyFilterBtn.IsEnabled = true;
            }
        }

        public async void ButtonApply_Clicked(object sender, EventArgs e)
        {
            string action = "";
            // ShiftSwap is offered only while App.InShift is true.
            if (App.InShift)
            {
                action = await DisplayActionSheet("Apply Now", "Cancel", null, "Leave", "CompOff", "ShiftSwap", "TimeSheet", "Food Coupon");
            }
            else
            {
                action = await DisplayActionSheet("Apply Now", "Cancel", null, "Leave", "CompOff", "TimeSheet", "Food Coupon");
            }
            // Leave and CompOff share one page, told apart by the action string; Cancel or a
            // dismissed sheet matches no branch, so nothing is pushed.
            if (action == "Leave" || action == "CompOff")
            {
                // Pushes onto the Detail navigation stack, which requires the application's
                // MainPage to be a MainPage.
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new ApplyLeavePage(action, null, null));

            }
            else if (action == "ShiftSwap")
            {
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new ApplyShiftSwapPage());
            }
            else if (action == "TimeSheet")
            {
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new ApplyTimeSheetPage());
            }
            else if (action == "Food Coupon")
            {
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new ApplyFoodCouponPage());
            }
        }


        protected async Task ShakeView(View view)
        {
            // Six 50 ms moves of shrinking amplitude (15, 10, then 5 to each side) take about 300
            // ms; TranslationX is then reset to 0 so the view ends where it started.
            uint timeout = 50;

            await view.TranslateTo(-15.0, 0, timeout);
            await view.TranslateTo(15, 0, timeout);
            await view.TranslateTo(-10, 0, timeout);
            await view.TranslateTo(10, 0, timeout);
            await view.TranslateTo(-5, 0, timeout);
            await view.TranslateTo(5, 0, timeout);
            view.TranslationX = 0;
        }

        public void ShowListLoader()
        {
            ListLoaderStack.IsVisible = true;
        }
        public void HideListLoader()
        {
            ListLoaderStack.IsVisible = false;
        }
    }
}
