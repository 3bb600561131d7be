/*
 * Shows pending leave or comp-off requests for the current user in a paged list and lets the user
 * approve or reject each one. The view-model constructor picks which collection feeds the list and
 * attaches an ItemAppearing handler that fetches the next page of 10 when the last loaded row
 * comes into view. The two Get...Data methods append results to the view-model collections,
 * rebuild its employee list and copy the paging flags. Applying or clearing a filter, or a
 * successful decision, swaps in a fresh view model at page 1 and reloads. Rejecting asks for
 * confirmation, then waits for a reason before taking the approval path with approve set to false.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace ZalbeVex.Shared.Views.Register
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeaveRequests : BasePage
    {

        /// <summary>
        /// The three managers are resolved only in the view-model constructor; the parameterless
        /// constructor leaves them null, so the loading and approval paths depend on the other
        /// constructor having run.
        /// </summary>
        private IRegisterManager _registerManager;
        private ICodesManager _codesManager;
        private IEmployeesManager _employeesManager;
        /// <summary>
        /// vm is the BindingContext set at construction and also the state the loaders read;
        /// filter, clear and approval replace it with a new instance, so later paging reads
        /// PageNumber and HasNext from that replacement.
        /// </summary>
        private DashboardDetailViewModel vm;
        ObservableCollection<BaseEmployee> employees;
        /// <summary>
        /// Static, so the configuration and its LeaveConfiguration section are shared by every
        /// instance of the page and overwritten each time the view-model constructor runs.
        /// </summary>
        private static IConfiguration _iConfiguration;
        private static IConfigurationSection _msSettings;

        public LeaveRequests()
        {
            // Only builds the XAML; no managers, view model or list handlers are set up here.
            InitializeComponent();
        }

        public LeaveRequests(DashboardDetailViewModel viewModel)
        {
            vm = viewModel;
            InitializeComponent();
            BindingContext = vm;
            _registerManager = ServiceLocator.Resolve<IRegisterManager>();
            _codesManager = ServiceLocator.Resolve<ICodesManager>();
            _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
            _iConfiguration = ServiceLocator.Resolve<IConfiguration>();
            _msSettings = _iConfiguration.GetSection("LeaveConfiguration");

            // IsLeaveType decides both the list source and which paging handler is attached; the
            // handler chosen here stays for the life of the page.
            if (vm.IsLeaveType)
            {
                DetailsListView.ItemsSource = vm.Leaves;
                DetailsListView.ItemAppearing += async (sender, e) =>
                {
                    // IsBusy is true while a load-more call runs, so further appearing events
                    // during a fetch are ignored; an empty collection has no last item to compare
                    // against.
                    if (IsBusy || vm.Leaves.Count == 0)
                        return;

                    // Paging starts only when the appearing row has the id of the last loaded row,
                    // e.g. with 10 leaves loaded, showing the tenth fetches page 2.
                    if ((e.Item as Leaves).LeavesId == vm.Leaves[vm.Leaves.Count - 1].LeavesId)
                    {
                        await LoadMorePendingLeaves();
                    }
                };

            }
            else
            {
                DetailsListView.ItemsSource = vm.CompOffs;
                DetailsListView.ItemAppearing += async (sender, e) =>
                {
                    if (IsBusy || vm.CompOffs.Count == 0)
                        return;

                    // Same last-row test as the leave branch, keyed by CompOffId.
                    if ((e.Item as CompOff).CompOffId == vm.CompOffs[vm.CompOffs.Count - 1].CompOffId)
                    {
                        await LoadMorePendingCompOffs(leaveType.Text);
                    }
                };
            }


            DetailsListView.ItemTapped += (sender, e) =>
            {
                // Clearing SelectedItem after each tap leaves no row selected.
                if (e.Item == null)
                    return;

                ((ListView)sender).SelectedItem = null;
            };

            Title = vm.Title;
            PageType = vm.IsLeaveType ? "LeaveRequest" : "CompOffRequest";

        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The code lookup and filter setup run only when MarkPageBusy returns true, and
            // MarkPageFree is called only on that path. The three code categories come back from
            // one call and are added to vm.Codes on each such appearance.
            if (MarkPageBusy())
            {
                var type = new List<string> { "ApprovalStatus", "Duration", "Leave Type" };
                var items = await _codesManager.GetByCategories(type, true);
                vm.Codes.AddRange(items);
                await EnableFilter();
                MarkPageFree();
            }
        }

        private async Task LoadMorePendingCompOffs(string leaveType)
        {
            // When the last fetch reported no next page this does nothing, which ends scroll
            // paging.
            if (vm.HasNext)
            {
                ShowListLoader();
                IsBusy = true;
                // The page number is advanced before the fetch, which reads vm.PageNumber: from 1
                // to 2, asking for page 2 with page size 10.
                vm.PageNumber = vm.PageNumber + 1;
                // Passing true keeps ItemsSource as it is; new rows reach the list by being added
                // to the bound ObservableCollection.
                await GetPendingCompOffData(true);
                IsBusy = false;
                HideListLoader();
            }
        }

        private async Task GetPendingCompOffData(bool isLoadMoreItems)
        {
            // Fetches one page of 10 comp-offs for App.UserId using the page's shared filter.
            var result = await _registerManager.CompOffRequest(filter, vm.PageNumber, 10, App.UserId);

            // The collection is created only when absent, so a load-more appends to the existing
            // rows instead of replacing them.
            vm.CompOffs = vm.CompOffs == null ? new ObservableCollection<CompOff>() : vm.CompOffs;
            result.CompOffs.ToList().ForEach(a =>
            {
                vm.CompOffs.Add(a);
            });

            // The employee list is rebuilt from each response, so after a load-more it holds only
            // the employees returned with the latest page.
            vm.Employees = new ObservableCollection<BaseEmployee>();
            result.BaseEmployees.ToList().ForEach(a =>
            {
                vm.Employees.Add(a);
            });

            // The paging flags mirror the latest page; HasNext gates further load-more calls.
            if (result.CompOffs.HasPreviousPage)
            {
                vm.HasPrevious = true;
            }
            else
            {
                vm.HasPrevious = false;
            }

            if (result.CompOffs.HasNextPage)
            {
                vm.HasNext = true;
            }
            else
            {
                vm.HasNext = false;
            }

            // A fresh load points the list at vm.CompOffs, since the filter, clear and approval
            // paths create a new view model whose collection the list is not yet bound to.
            if (!isLoadMoreItems)
            {
                DetailsListView.ItemsSource = vm.CompOffs;
            }
        }

        private async Task LoadMorePendingLeaves()
        {
            if (vm.HasNext)
            {
                ShowListLoader();
                IsBusy = true;
                vm.PageNumber = vm.PageNumber + 1;
                await GetPendingLeavesData(true);
                IsBusy = false;
                HideListLoader();
            }
        }

        /// <summary>
        /// Closes the popup, lets the base class handle the filter, then reloads from page 1 into a
        /// new view model with filter.Search set. The leaveType label text LeaveSummary selects
        /// leaves; any other text loads comp-offs. The MarkPageBusy result is not checked here,
        /// unlike in OnAppearing.
        /// </summary>
        public async override Task ApplyFilterTapped(object sender, EventArgs args)
        {
            HideFilterPopup();
            await base.ApplyFilterTapped(sender, args);
            MarkPageBusy();
            // A new view model drops the rows and paging state loaded so far; the reload below
            // rebuilds them.
            vm = new DashboardDetailViewModel { PageNumber = 1 };
            filter.Search = true;
            if (leaveType.Text == "LeaveSummary")
            {
                // IsLeaveType is set on the new view model so the approve and deny buttons take
                // the leave path.
                vm.IsLeaveType = true;
                await GetPendingLeavesData(false);
            }
            else
            {
                await GetPendingCompOffData(false);
            }
            MarkPageFree();
        }

        /// <summary>
        /// Same reload as applying a filter, except that filter.Search is not set here.
        /// </summary>
        public async override Task ClearFilterTapped(object sender, EventArgs args)
        {
            HideFilterPopup();
            await base.ClearFilterTapped(sender, args);
            MarkPageBusy();
            vm = new DashboardDetailViewModel();
            vm.PageNumber = 1;
            if (leaveType.Text == "LeaveSummary")
            {
                vm.IsLeaveType = true;
                await GetPendingLeavesData(false);
            }
            else
            {
                await GetPendingCompOffData(false);
            }
            MarkPageFree();
        }

        private async Task GetPendingLeavesData(bool isLoadMoreItems)
        {
            // Leave counterpart of GetPendingCompOffData, with the same append, employee and
            // paging steps.
            var result = await _registerManager.LeaveRequest(filter, vm.PageNumber, 10, App.UserId);

            vm.Leaves = vm.Leaves == null ? new ObservableCollection<Leaves>() : vm.Leaves;
            result.Leaves.ToList().ForEach(a =>
            {
                vm.Leaves.Add(a);
            });

            vm.Employees = new ObservableCollection<BaseEmployee>();
            result.BaseEmployees.ToList().ForEach(a =>
            {
                vm.Employees.Add(a);
            });

            if (result.Leaves.HasPreviousPage)
            {
                vm.HasPrevious = true;
            }
            else
            {
                vm.HasPrevious = false;
            }

            if (result.Leaves.HasNextPage)
            {
                vm.HasNext = true;
            }
            else
            {
                vm.HasNext = false;
            }

            // Only a fresh load rebinds the list to the current vm.Leaves; a load-more relies on
            // the collection already being bound.
            if (!isLoadMoreItems)
            {

                DetailsListView.ItemsSource = vm.Leaves;


            }
        }

        private async void OnApprove_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            // The button's CommandParameter carries the request id, converted to int; IsLeaveType
            // picks the leave or comp-off approval.
            int id = Convert.ToInt32((sender as Button).CommandParameter);
            if (vm.IsLeaveType)
            {
                await ApproveLeave(true, id);
            }
            else
            {
                await ApproveCompOff(true, id);
            }
            MarkPageFree();
        }

        private async void OnDeny_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            bool result =
                await DisplayAlert("Confirm", "Are you Sure, you want to Reject the Request", "Yes", "No");

            // DisplayAlert returns true for Yes; No skips straight to MarkPageFree.
            if (result)
            {
                // Shows the reason editor; the timer below checks once a second until
                // ReasonEditorDone is true, then completes the task with whether ReasonText is
                // non-empty. E.g. an empty reason gives false and nothing is rejected.
                EnableEditorStack(true);
                var reasonEntered = new TaskCompletionSource<bool>();
                Xamarin.Forms.Device.StartTimer(new TimeSpan(0, 0, 1), () =>
                {
                    if (ReasonEditorDone)
                    {
                        reasonEntered.TrySetResult(!string.IsNullOrEmpty(ReasonText));
                        return false;
                    }

                    return true; // runs again, or false to stop

                });

                // Awaiting the task keeps this handler suspended until the editor is done, so the
                // rejection runs only after a reason exists.
                if (await reasonEntered.Task)
                {
                    int id = Convert.ToInt32((sender as Button).CommandParameter);

                    if (vm.IsLeaveType)
                    {
                        await ApproveLeave(false, id);
                    }
                    else
                    {
                        await ApproveCompOff(false, id);
                    }
                }

            }

            // This runs after the reason editor is done and any rejection has finished.
            MarkPageFree();
        }


        /// <summary>
        /// Loads every leave, picks the one with the matching id, attaches the reason when
        /// rejecting, and sends the decision for App.UserId. On success it reloads page 1 into a
        /// new view model; on failure it shows the returned message and leaves the list as it is.
        /// </summary>
        private async Task ApproveLeave(bool approve, int leaveId)
        {
            MarkPageBusy();

            var leaves = await _registerManager.GetAllLeave();
            var leave = leaves.Where(x => x.LeavesId == leaveId).FirstOrDefault();
            // ReasonText is copied only on a rejection; an approval keeps whatever ApprovalRemarks
            // the record already had.
            if (!approve)
                leave.ApprovalRemarks = ReasonText;

            var CCEMail = _msSettings.GetValue<string>("CCEMailId");
            var response = await _registerManager.ApproveLeave(leave, approve, App.UserId);
            if (!response.Success)
            {
                await DisplayAlert("Approval Failed", response.Message, "Ok");
            }
            else
            {
                // The same flag picks the wording, e.g. approve false gives "Leave Rejected
                // Successfully".
                var action = approve ? "Approved" : "Rejected";

                await DisplayAlert("Success", $"Leave {action} Successfully", "Ok");
                vm = new DashboardDetailViewModel();
                vm.PageNumber = 1;
                if (leaveType.Text == "LeaveSummary")
                {
                    vm.IsLeaveType = true;
                    await GetPendingLeavesData(false);
                }
                else
                {
                    await GetPendingCompOffData(false);
                }

            }

            MarkPageFree();
        }
        /// <summary>
        /// Comp-off counterpart of ApproveLeave: it looks the request up by CompOffId among all
        /// comp-offs and stores a rejection reason in Remarks.
        /// </summary>
        private async Task ApproveCompOff(bool approve, int leaveId)
        {
            MarkPageBusy();

            var compOffs = await _registerManager.GetAllCompOff();
            var leave = compOffs.Where(x => x.CompOffId == leaveId).FirstOrDefault();
            if (!approve)
                leave.Remarks = ReasonText;

            var CCEMail = _msSettings.GetValue<string>("CCEMailId");
            var response = await _registerManager.ApproveCompOff(leave, approve, App.UserId);
            if (!response.Success)
            {
                await DisplayAlert("Approval Failed", response.Message, "Ok");
            }
            else
            {
                var action = approve ? "Approved" : "Rejected";

                await DisplayAlert("Success", $"CompOff {action} Successfully", "Ok");
                vm = new DashboardDetailViewModel();
                vm.PageNumber = 1;
                // The reload follows the leaveType label rather than the kind of request just
                // decided.
                if (leaveType.Text == "LeaveSummary")
                {
                    await GetPendingLeavesData(false);
                }
                else
                {
                    await GetPendingCompOffData(false);
                }

            }

            MarkPageFree();
        }


    }


}
