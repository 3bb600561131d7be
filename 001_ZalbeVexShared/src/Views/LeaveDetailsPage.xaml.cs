/*
 * Shows a paged list of either leave records or comp-off records held in a
 * DashboardDetailViewModel, and lets the user filter, edit and cancel them. The text of leaveType
 * picks the source: "LeaveSummary" loads through LeaveSummary, and any other value loads through
 * DashboardDetails with a leave-type code id looked up by title. Both loaders append a page of 10
 * to the view model's collection and copy its next and previous flags. Scrolling to the last item
 * asks for the next page, and IsBusy stops loads from overlapping. Filtering, clearing and a
 * successful cancellation all replace the collections, go back to page 1 and reload, which rebinds
 * the list.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Microsoft.Extensions.Configuration;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeaveDetailsPage : BasePage
    {
        /// <summary>
        /// Resolved through ServiceLocator in the view-model constructor; the loaders, editors and
        /// cancel methods all call through these two managers.
        /// </summary>
        private IRegisterManager _registerManager;
        private ICodesManager _codesManager;
        /// <summary>
        /// Also set as BindingContext; its collections, PageNumber, HasNext and HasPrevious are the
        /// paging state that every loader reads and writes.
        /// </summary>
        private DashboardDetailViewModel vm;
        /// <summary>
        /// Only builds the XAML: the managers, the settings and vm stay unset, so the loading and
        /// editing handlers need the other constructor.
        /// </summary>
        public LeaveDetailsPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Static, so all instances share them, and each call to the view-model constructor
        /// resolves and overwrites them. Only CCEMailId from the LeaveConfiguration section is
        /// read, when a cancellation is saved.
        /// </summary>
        static IConfiguration _iConfiguration;
        static IConfigurationSection _msSettings;
        public LeaveDetailsPage(DashboardDetailViewModel viewModel)
        {
            _registerManager = ServiceLocator.Resolve<IRegisterManager>();
            _codesManager = ServiceLocator.Resolve<ICodesManager>();
            _iConfiguration = ServiceLocator.Resolve<IConfiguration>();
            _msSettings = _iConfiguration.GetSection("LeaveConfiguration");
            vm = viewModel;
            BindingContext = vm;
            InitializeComponent();

            // IsLeaveEditable is only ever set to true here, never reset, so for a leave list
            // other than the summary it keeps whatever value the view model already had.
            if ((vm.IsLeaveType) && (vm.LeaveType == "LeaveSummary"))
            {
                vm.IsLeaveEditable = true;

            }
            // Every comp-off list is editable.
            if (vm.IsLeaveType == false)
            {
                vm.IsCompOffEditable = true;
            }

            // Control Enable Edit Button Visibility
            if (vm.IsCompOffEditable || vm.IsLeaveEditable)
            {
                vm.EnableEdit = true;
            }

            // The list is bound to the current collection first. Each ItemAppearing handler reads
            // vm's collection at the time of the event, so it follows later replacements of Leaves
            // or CompOffs.
            if (vm.IsLeaveType)
            {
                DetailsListView.ItemsSource = vm.Leaves;
                DetailsListView.ItemAppearing += async (sender, e) =>
                {
                    // The load-more methods set IsBusy before they await, so further appearances
                    // do nothing while a page is loading; an empty list has no last item to
                    // compare with.
                    if (IsBusy || vm.Leaves.Count == 0)
                        return;

                    // Paging is triggered by id, not by position. With 10 leaves loaded, the tenth
                    // one appearing matches the last LeavesId, PageNumber moves from 1 to 2, and
                    // items 11 to 20 are appended.
                    if ((e.Item as Leaves).LeavesId == vm.Leaves[vm.Leaves.Count - 1].LeavesId)
                    {
                        // The summary list has its own endpoint; every other leave list goes
                        // through GetData, which picks the type from the same text.
                        if (leaveType.Text == "LeaveSummary")
                        {
                            await LoadMorePendingLeaves();
                        }
                        else
                        {
                            await LoadMoreItems(leaveType.Text);
                        }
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

                    // Same last-item test for comp-offs, which always load through GetData.
                    if ((e.Item as CompOff).CompOffId == vm.CompOffs[vm.CompOffs.Count - 1].CompOffId)
                    {
                        await LoadMoreItems(leaveType.Text);
                    }
                };
            }

            // unselect the selected item.
            DetailsListView.ItemTapped += (sender, e) =>
            {
                // Clearing SelectedItem after each tap leaves no row highlighted, so the same row
                // can be tapped again.
                if (e.Item == null)
                    return;
                (sender as ListView).SelectedItem = null;
            };

            Title = vm.Title;
            // Specify filter primarily for Leave Type and Comp Off.
            PageType = leaveType.Text == "LeaveSummary" ? "LeaveSummary" : "DashboardDetails";
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The block runs only when MarkPageBusy returns true, and MarkPageFree is reached only
            // inside it.
            if (this.MarkPageBusy())
            {
                // Specify filter primarily for Leave Type and Comp Off.
                var codes = new List<string>()
            {
                "ApprovalStatus",
                "Duration",
                "Leave Type"
            };
                var Code = await _codesManager.GetByCategories(codes);
                // vm.Codes is appended to, not replaced, so each appearance adds the fetched codes
                // again; EnableFilter runs only after they are in place.
                vm.Codes.AddRange(Code);
                await EnableFilter();
                this.MarkPageFree();
            }
        }

        /// <summary>
        /// Does nothing once the last response reported no next page. PageNumber is advanced before
        /// the fetch, and GetData(true) appends to the bound collection without rebinding the list.
        /// </summary>
        private async Task LoadMoreItems(string leaveType)
        {
            if (vm.HasNext)
            {
                this.ShowListLoader();
                IsBusy = true;
                vm.PageNumber = vm.PageNumber + 1;

                await GetData(true);
                IsBusy = false;
                this.HideListLoader();
            }
        }

        /// <summary>
        /// Same steps as LoadMoreItems, but the next page comes from the leave summary.
        /// </summary>
        private async Task LoadMorePendingLeaves()
        {
            if (vm.HasNext)
            {
                this.ShowListLoader();
                IsBusy = true;
                vm.PageNumber = vm.PageNumber + 1;

                await GetPendingLeavesData(true);
                IsBusy = false;
                this.HideListLoader();
            }
        }

        /// <summary>
        /// The old collections are dropped and PageNumber goes back to 1, so the reload starts at
        /// the first page of the filtered results; filter.Search is set before the fetch, and both
        /// loaders pass filter to the manager.
        /// </summary>
        public override async Task ApplyFilterTapped(object sender, EventArgs args)
        {
            this.HideFilterPopup();
            await base.ApplyFilterTapped(sender, args);
            this.MarkPageBusy();
            vm.Leaves = new System.Collections.ObjectModel.ObservableCollection<Leaves>();
            vm.CompOffs = new System.Collections.ObjectModel.ObservableCollection<CompOff>();

            vm.PageNumber = vm.PageNumber = 1;
            this.filter.Search = true;

            if (leaveType.Text == "LeaveSummary")
            {
                await GetPendingLeavesData(false);
            }
            else
            {
                await GetData(false);
            }
            this.MarkPageFree();
        }
        public override async Task ClearFilterTapped(object sender, EventArgs args)
        {
            this.HideFilterPopup();
            // Unlike ApplyFilterTapped, this handler leaves filter.Search as it is.
            await base.ClearFilterTapped(sender, args);
            this.MarkPageBusy();
            // As in ApplyFilterTapped, only the collections are replaced: the view model keeps
            // the list's kind, its codes and the edit flags.
            vm.Leaves = new System.Collections.ObjectModel.ObservableCollection<Leaves>();
            vm.CompOffs = new System.Collections.ObjectModel.ObservableCollection<CompOff>();
            vm.PageNumber = vm.PageNumber = 1;
            if (leaveType.Text == "LeaveSummary")
            {
                await GetPendingLeavesData(false);
            }
            else
            {
                await GetData(false);
            }
            this.MarkPageFree();
        }

        /// <summary>
        /// Fetches the type codes on every call, maps the text of leaveType to a code id by title,
        /// then asks DashboardDetails for page vm.PageNumber with a page size of 10 for the current
        /// user.
        /// </summary>
        private async Task GetData(bool isLoadMoreItems)
        {
            var codeCategories = new List<string>()
            {
                "Leave Type",
                "ApprovalStatus"
            };
            var Code = await _codesManager.GetByCategories(codeCategories);
            var OdType = Code.Where(c => c.Title == "On Duty").Select(s => s.CodeId).FirstOrDefault();
            var WfhType = Code.Where(c => c.Title == "Work From Home").Select(s => s.CodeId).FirstOrDefault();
            var CompOffType = Code.Where(c => c.Title == "Compensatory Off").Select(s => s.CodeId).FirstOrDefault();
            var LopType = Code.Where(c => c.Title == "Loss Of Pay").Select(s => s.CodeId).FirstOrDefault();
            // Any text other than WFH, OD, CompOff or LOP, and any title missing from the codes,
            // leaves this at default(Guid), since FirstOrDefault over Guid ids yields that value
            // too.
            Guid leaveTypeId = default(Guid);
            if (leaveType.Text == "WFH")
            {
                leaveTypeId = WfhType;
            }
            else if (leaveType.Text == "OD")
            {
                leaveTypeId = OdType;
            }
            else if (leaveType.Text == "CompOff")
            {
                leaveTypeId = CompOffType;
            }
            else if (leaveType.Text == "LOP")
            {
                leaveTypeId = LopType;
            }

            var Result = await _registerManager.DashboardDetails(filter, vm.PageNumber, 10, App.UserId, leaveTypeId);
            if (vm.IsLeaveType)
            {
                // Recreated only when null, so a load-more appends to the collection the list is
                // already bound to.
                vm.Leaves = vm.Leaves == null ? new System.Collections.ObjectModel.ObservableCollection<Portal.Microservices.Register.Core.Models.Leaves>() : vm.Leaves;
                Result.Leaves.ToList().ForEach(a => { vm.Leaves.Add(a); });
            }
            else
            {
                vm.CompOffs = vm.CompOffs == null ? new System.Collections.ObjectModel.ObservableCollection<Portal.Microservices.Register.Core.Models.CompOff>() : vm.CompOffs;
                Result.CompOffs.ToList().ForEach(a => { vm.CompOffs.Add(a); });
            }
            // The paging figures are those of the list shown, leaves or comp-offs.
            if (vm.IsLeaveType ? Result.Leaves.HasNextPage : Result.CompOffs.HasNextPage)
                vm.HasNext = true;
            else
                vm.HasNext = false;

            if (vm.IsLeaveType ? Result.Leaves.HasPreviousPage : Result.CompOffs.HasPreviousPage)
                vm.HasPrevious = true;
            else
                vm.HasPrevious = false;

            // Only a fresh load rebinds the list. Appended pages land in the collection already
            // shown, while the callers that pass false have just swapped in new collections the
            // ListView is not yet bound to.
            if (!isLoadMoreItems)
            {
                if (vm.IsLeaveType)
                {
                    DetailsListView.ItemsSource = vm.Leaves;
                }
                else
                {
                    DetailsListView.ItemsSource = vm.CompOffs;
                }
            }
        }
        /// <summary>
        /// Always fills the leave collection, from LeaveSummary with the user id, the page number,
        /// a page size of 10 and App.GeoLocation, and copies its paging flags.
        /// </summary>
        private async Task GetPendingLeavesData(bool isLoadMoreItems)
        {
            var Result = await _registerManager.LeaveSummary(filter, App.UserId, vm.PageNumber, 10, App.GeoLocation);
            vm.Leaves = vm.Leaves == null ? new System.Collections.ObjectModel.ObservableCollection<Portal.Microservices.Register.Core.Models.Leaves>() : vm.Leaves;
            Result.Leaves.ToList().ForEach(a => { vm.Leaves.Add(a); });

            if (Result.Leaves.HasPreviousPage)
                vm.HasPrevious = true;
            else
                vm.HasPrevious = false;
            if (Result.Leaves.HasNextPage)
                vm.HasNext = true;
            else
                vm.HasNext = false;

            // As in GetData, only a fresh load rebinds the list to vm.Leaves.
            if (!isLoadMoreItems)
            {
                DetailsListView.ItemsSource = vm.Leaves;
            }
        }

        /// <summary>
        /// The tapped button's CommandParameter holds the record id, which Convert.ToInt32 turns
        /// into the int compared with LeavesId or CompOffId. IsLeaveEditable picks the leave path;
        /// when it is false the id is treated as a comp-off.
        /// </summary>
        async void EditLeave_Clicked(object sender, System.EventArgs e)
        {
            this.MarkPageBusy();
            var Id = Convert.ToInt32((sender as Button).CommandParameter);
            if (vm.IsLeaveEditable)
            {
                await EditLeave(Id);
            }
            else
            {
                await EditCompOff(Id);
            }

            this.MarkPageFree();

        }

        /// <summary>
        /// An id of 0 does nothing. Otherwise the user's leaves are fetched, the one with this id
        /// is taken, and ApplyLeavePage opens in "Leave" mode on the Detail navigation stack of the
        /// app's MainPage.
        /// </summary>
        private async Task EditLeave(int Id)
        {
            if (Id != 0)
            {
                var LeaveDetails = (await _registerManager.GetLeaveById(App.UserId)).Where(x => x.LeavesId == Id).FirstOrDefault();
                await (Application.Current.MainPage as MainPage).Detail.Navigation.PushAsync(new LMS.ApplyLeavePage("Leave", LeaveDetails, null));
            }
        }

        /// <summary>
        /// Mirrors EditLeave for comp-offs: the record goes in ApplyLeavePage's third argument,
        /// with the mode "CompOff".
        /// </summary>
        private async Task EditCompOff(int Id)
        {
            if (Id != 0)
            {
                var CompOffDetails = (await _registerManager.GetCompOffById(App.UserId)).Where(x => x.CompOffId == Id).FirstOrDefault();
                await (Application.Current.MainPage as MainPage).Detail.Navigation.PushAsync(new LMS.ApplyLeavePage("CompOff", null, CompOffDetails));
            }
        }

        async void CancelLeave_Clicked(object sender, System.EventArgs e)
        {
            // Nothing changes unless the user answers Yes, and the page is marked busy only after
            // that answer.
            if (await DisplayAlert("Cancel", "Are you sure, you want to Cancel?", "Yes", "No"))
            {
                this.MarkPageBusy();
                var Id = Convert.ToInt32((sender as Button).CommandParameter);
                if (vm.IsLeaveEditable)
                {
                    await CancelLeave(sender, e, Id);
                }
                else
                {
                    await CancelCompOff(sender, e, Id);
                }
                this.MarkPageFree();
            }
        }

        /// <summary>
        /// The leave is found among the user's leaves by id, and the status ids are looked up by
        /// title in the ApprovalStatus codes. After a save that succeeds, an email is triggered
        /// with the CCEMailId setting and the list reloads from page 1.
        /// </summary>
        private async Task CancelLeave(object sender, System.EventArgs e, int Id)
        {
            bool success = true;
            if (Id != 0)
            {
                var EmployeeLeaves = await _registerManager.GetLeaveById(App.UserId);
                var leave = EmployeeLeaves.Where(x => x.LeavesId == Id).FirstOrDefault();

                SingleCommandResponse response = new SingleCommandResponse();
                var approvalStatus = await _codesManager.GetByCategory("ApprovalStatus");
                var approveStatusId = approvalStatus.Where(x => x.Title == "Approved").Select(x => x.CodeId).FirstOrDefault();
                var cancelStatusId = approvalStatus.Where(x => x.Title == "Cancelled").Select(x => x.CodeId).FirstOrDefault();
                var cancelRequestId = approvalStatus.Where(x => x.Title == "CancelRequested").Select(x => x.CodeId).FirstOrDefault();
                leave.Modified = App.CurrentDateTime;
                leave.ModifiedBy = leave.EmployeeId.ToString();
                // An approved leave is not cancelled outright: a leave whose Approved equals the
                // Approved code id moves to the CancelRequested id, and a leave with any other
                // status moves straight to the Cancelled id.
                if (leave.Approved == approveStatusId)
                {
                    leave.Approved = cancelRequestId;
                    var CancelResponse = await _registerManager.SaveLeave(leave);
                    // On a failed save the alert is shown, success becomes false, and both the
                    // email and the reload are skipped.
                    if (!CancelResponse.Success)
                    {
                        success = false;
                        await DisplayAlert("Unable to Delete Leave", "Please Try Again. If the Problem Continues, Contact Administrator", "Ok");
                    }
                    else
                    {

                        var CCEMailId = _msSettings.GetValue<string>("CCEMailId");
                        // The third boolean is true on this branch and false on the direct-cancel
                        // branch below.
                        _registerManager.LeaveEmailTrigger(leave, CCEMailId, false, true, true);
                    }
                }
                else
                {
                    leave.Approved = cancelStatusId;
                    var CancelResponse = await _registerManager.SaveLeave(leave);
                    if (!CancelResponse.Success)
                    {
                        success = false;
                        await DisplayAlert("Unable to Delete Leave", "Please Try Again. If the Problem Continues, Contact Administrator", "Ok");
                    }
                    else
                    {

                        var CCEMailId = _msSettings.GetValue<string>("CCEMailId");
                        _registerManager.LeaveEmailTrigger(leave, CCEMailId, false, true, false);
                    }
                }
                if (success)
                {
                    // The message is chosen from the status just set, so it matches the branch
                    // taken above.
                    if (leave.Approved == cancelRequestId)
                    {
                        await DisplayAlert("", "Cancellation Request Submitted Successfully", "Ok");
                    }
                    else
                    {
                        await DisplayAlert("", "Leave Request Cancelled Successfully", "Ok");
                    }
                    // New collections and page 1 reset the paging state, so the list reloads and
                    // shows the updated status.
                    vm.Leaves = new System.Collections.ObjectModel.ObservableCollection<Leaves>();
                    vm.CompOffs = new System.Collections.ObjectModel.ObservableCollection<CompOff>();
                    vm.PageNumber = vm.PageNumber = 1;
                    if (leaveType.Text == "LeaveSummary")
                    {
                        await GetPendingLeavesData(false);
                    }
                    else
                    {
                        await GetData(false);
                    }

                }
            }


        }

        /// <summary>
        /// Uses the same status rules as CancelLeave on the comp-off with this id, saved with
        /// SaveCompOff; on success both collections are reset and the list reloads from page 1.
        /// </summary>
        private async Task CancelCompOff(object sender, EventArgs e, int Id)
        {
            bool success = true;
            if (Id != 0)
            {
                SingleCommandResponse response = new SingleCommandResponse();
                var compOff = (await _registerManager.GetCompOffById(App.UserId)).Where(x => x.CompOffId == Id).FirstOrDefault();
                var approvalStatus = await _codesManager.GetByCategory("ApprovalStatus");
                var approveStatusId = approvalStatus.Where(x => x.Title == "Approved").Select(x => x.CodeId).FirstOrDefault();
                var cancelStatusId = approvalStatus.Where(x => x.Title == "Cancelled").Select(x => x.CodeId).FirstOrDefault();
                var cancelRequestId = approvalStatus.Where(x => x.Title == "CancelRequested").Select(x => x.CodeId).FirstOrDefault();
                compOff.Modified = App.CurrentDateTime;
                compOff.ModifiedBy = compOff.EmployeeId.ToString();
                if (compOff.Approved == approveStatusId)
                {
                    compOff.Approved = cancelRequestId;
                    var CancelResponse = await _registerManager.SaveCompOff(compOff);
                    // As in CancelLeave, a failed save shows the alert and skips the email and the
                    // reload.
                    if (!CancelResponse.Success)
                    {
                        success = false;
                        await DisplayAlert("Unable to Delete the CompOff Request", "Please Try Again. If the Problem Continues, Contact Administrator.", "Ok");
                    }
                    else
                    {

                        var CCEMailId = _msSettings.GetValue<string>("CCEMailId");
                        _registerManager.CompEmailTrigger(compOff, CCEMailId, false, true, true);
                    }
                }
                else
                {
                    compOff.Approved = cancelStatusId;
                    var CancelResponse = await _registerManager.SaveCompOff(compOff);
                    if (!CancelResponse.Success)
                    {
                        success = false;
                        await DisplayAlert("Unable to Delete the CompOff Request", "Please Try Again. If the Problem Continues, Contact Administrator.", "Ok");
                    }
                    else
                    {

                        var CCEMailId = _msSettings.GetValue<string>("CCEMailId");
                        // Both the second and the third boolean differ from the approved branch
                        // above.
                        _registerManager.CompEmailTrigger(compOff, CCEMailId, false, false, false);
                    }
                }
                if (success)
                {
                    if (compOff.Approved == cancelRequestId)
                    {
                        await DisplayAlert("", "Cancellation Request Submitted Successfully", "Ok");
                    }
                    else
                    {
                        await DisplayAlert("", "Leave Request Cancelled Successfully", "Ok");
                    }
                    // Fresh collections and page 1 mean GetPendingLeavesData or GetData rebinds
                    // the list, so it shows the updated status.
                    vm.Leaves = new System.Collections.ObjectModel.ObservableCollection<Leaves>();
                    vm.CompOffs = new System.Collections.ObjectModel.ObservableCollection<CompOff>();
                    vm.PageNumber = vm.PageNumber = 1;
                    if (leaveType.Text == "LeaveSummary")
                    {
                        await GetPendingLeavesData(false);
                    }
                    else
                    {
                        await GetData(false);
                    }
                }
            }
        }
    }
}
