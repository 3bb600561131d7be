/*
 * Shows shift swap requests as a paged list, either the user's own requests or, in approval mode,
 * the requests the user can decide on. The constructor receives an already fetched first page and
 * the mode flag, and OnAppearing turns that page into display rows the first time the page shows.
 * Scrolling to the last row appends the next page to the same collection. Applying or clearing a
 * filter, and a successful cancel, approve or deny, each swap in a fresh page-1 view model and
 * rebuild the list through GetData. BuildData is the shared step that joins each swap with its
 * shifts, codes and employees.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVex.Shared.ViewModels;
using System.Collections.ObjectModel;
using Portal.Microservices.Employees.Core.Models;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.Helper;
using Newtonsoft.Json;
using Microsoft.Extensions.Configuration;
using Portal.Gateways.Users.Core.Models;
using Portal.Shared.Core.Models;

namespace ZalbeVex.Shared.Views.Register
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShiftSwapPage : BasePage
    {
        IRegisterManager _registerManager;
        ICodesManager _codesManager;
        /// <summary>
        /// Replaced by a new instance with PageNumber 1 on every full reload, so its ShiftSwap
        /// collection starts out null and GetData builds a new one.
        /// </summary>
        ShiftSwapViewModel vm;
        ShiftViewModel ShiftViewModel;
        /// <summary>
        /// Static, so it is shared by every instance of the page, and each constructor call
        /// overwrites it.
        /// </summary>
        static IConfiguration _iConfiguration;
        /// <summary>
        /// Holds the "LeaveConfiguration" section, from which the cancel path reads the CCEMailId
        /// value.
        /// </summary>
        private static IConfigurationSection _msSettings;
        /// <summary>
        /// Chooses the fetch in GetData: ShiftSwapRequest when true, ShiftSwap when false.
        /// </summary>
        bool IsApproval;
        /// <summary>
        /// Only loads the XAML. The managers, view model and configuration are left unset.
        /// </summary>
        public ShiftSwapPage()
        {
            InitializeComponent();
        }
        public ShiftSwapPage(Portal.Gateways.Users.Core.Models.ShiftViewModel shiftViewModel,bool approvals)
        {
            InitializeComponent();
            _registerManager = ServiceLocator.Resolve<IRegisterManager>();
            _codesManager = ServiceLocator.Resolve<ICodesManager>();
            _iConfiguration = ServiceLocator.Resolve<IConfiguration>();
            _msSettings = _iConfiguration.GetSection("LeaveConfiguration");
            vm = new ShiftSwapViewModel();
            // The first page is counted as page 1, so the first scroll to the end asks for page 2.
            vm.PageNumber = 1;
            IsApproval = approvals;
            // HasNext is seeded from the given page so that more rows can load before GetData has
            // ever run.
            if (shiftViewModel.ShiftSwaps.HasNextPage)
            {
                vm.HasNext = true;
            }
            else
            {
                vm.HasNext = false;
            }
            
            ShiftViewModel = shiftViewModel;
            CodesList.ItemsSource = vm.Codes;
            PageType = "ShiftSwap";
            // Clearing the selection stops the tapped row from staying highlighted and lets the
            // same row be tapped again.
            DetailsListView.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                    return;
                ((ListView)sender).SelectedItem = null;
            };
            // Works as infinite scroll. When the row whose ShiftSwapId matches the last item
            // appears, the next page is fetched.
            DetailsListView.ItemAppearing += async (sender, e) =>
            {

                // IsBusy stays true while a page is in flight, which stops repeated appearances of
                // the last row from starting overlapping loads. The Count check avoids indexing
                // position -1 in an empty list.
                if (IsBusy || vm.ShiftSwap.Count == 0) return;
                if ((e.Item as ShiftSwapExtension).ShiftSwapId == vm.ShiftSwap[vm.ShiftSwap.Count - 1].ShiftSwapId)
                {
                    await LoadMoreItems();
                }
            };
            // Exactly one of IsManager and IsEmployee is set, and it follows the approvals flag.
            if (approvals)
            {
                vm.IsManager = true;
                vm.IsEmployee = false;
            }
            else
            {
                vm.IsManager = false;
                vm.IsEmployee = true;
            }
            HideApplyNow();

        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await EnableFilter();
            // The rows are built from the shiftViewModel given to the constructor the first time
            // the page appears. Coming back keeps the rows and view model bound since, which a
            // cancel, a decision or a filter may have reloaded.
            if (vm.ShiftSwap != null) return;
            // BuildData fills a new collection from the page passed to the constructor. That same
            // collection becomes vm.ShiftSwap and the list source, so later pages added to it show
            // up in place.
            ObservableCollection<ShiftSwapExtension> shiftSwapExtensionList = BuildData(ShiftViewModel, new ObservableCollection<ShiftSwapExtension>());
            vm.ShiftSwap = shiftSwapExtensionList;
            BindingContext = vm;
            DetailsListView.ItemsSource = shiftSwapExtensionList;
        }

        /// <summary>
        /// The base call applies the filter. The view model is then reset to page 1 and
        /// filter.Search is set before reloading, so GetData fetches from the first page and
        /// rebinds the list.
        /// </summary>
        public async override System.Threading.Tasks.Task ApplyFilterTapped(object sender, EventArgs args)
        {
            HideFilterPopup();
            await base.ApplyFilterTapped(sender, args);
            MarkPageBusy();
            vm = new ShiftSwapViewModel()
            {
                PageNumber = 1,
            };
            filter.Search = true;
            await GetData(false);
            MarkPageFree();
        }
        /// <summary>
        /// This does the same reset and reload as applying a filter, after the base call has
        /// cleared it, but leaves filter.Search as it is.
        /// </summary>
        public async override System.Threading.Tasks.Task ClearFilterTapped(object sender, EventArgs args)
        {
            HideFilterPopup();
            await base.ClearFilterTapped(sender, args);
            MarkPageBusy();
            vm = new ShiftSwapViewModel()
            {
                PageNumber = 1,
            };
            await GetData(false);
            MarkPageFree();
        }

        /// <summary>
        /// Each swap is copied into a ShiftSwapExtension through a JSON round trip, so properties
        /// with matching names carry over. The display fields are then filled from the page's
        /// Shifts, Codes and BaseEmployees. Rows are appended to the collection passed in, and that
        /// same collection is returned.
        /// </summary>
        ObservableCollection<ShiftSwapExtension> BuildData(ShiftViewModel input, ObservableCollection<ShiftSwapExtension> shiftSwapExtensionList)
        {
            foreach (var item in input.ShiftSwaps)
            {
                ShiftSwapExtension m = new ShiftSwapExtension();
                m = JsonConvert.DeserializeObject<ShiftSwapExtension>(JsonConvert.SerializeObject(item));
                // The pattern gives the full weekday name, the full month name, a two-digit day
                // and a four-digit year.
                m.ShiftDate = item.Date.ToString("dddd, MMMM dd yyyy");
                m.SwapDate = item.SwapTo.ToString("dddd, MMMM dd yyyy");
                // If no shift has a matching ShiftId, ShiftType and both times stay unset. Times
                // use a 12-hour clock, so 14:05 becomes "02:05 PM".
                var shifts = input.Shifts.Where(s => s.ShiftId == item.ShiftId).FirstOrDefault();
                if(shifts != null)
                {
                    m.ShiftType = input.Codes.Where(c => c.CodeId == shifts.ShiftType).Select(s => s.Description).FirstOrDefault();
                    m.ShiftStartTime = shifts.StartTime.ToString("hh:mm tt");
                    m.ShiftEndTime = shifts.EndTime.ToString("hh:mm tt");
                }
                // The requested shift is found through the swap's SwapId, not its ShiftId, and
                // stays blank when there is no match.
                var toShift = input.Shifts.Where(s => s.ShiftId == item.SwapId).FirstOrDefault();
                if (toShift != null)
                {
                    m.RequestedShiftType = input.Codes.Where(c => c.CodeId == toShift.ShiftType).Select(s => s.Description).FirstOrDefault();
                    m.RequestedShiftStartTime = toShift.StartTime.ToString("hh:mm tt");
                    m.RequestedShiftEndTime = toShift.EndTime.ToString("hh:mm tt");
                }
                BaseEmployee employee = input.BaseEmployees.Where(e => e.EmployeeId == item.EmployeeId).FirstOrDefault();
                m.EmployeeName = employee.FirstName + " " + employee.LastName;
                BaseEmployee swapEmployee = input.BaseEmployees.Where(e => e.EmployeeId == item.ShiftSwapPerson).FirstOrDefault();
                m.SwapPersonName = swapEmployee.FirstName + " " + swapEmployee.LastName;
                BaseEmployee reportingManager = input.BaseEmployees.Where(e => e.EmployeeId == item.ReportingManager).FirstOrDefault();
                m.ReportingManagerName = reportingManager.FirstName + " " + reportingManager.LastName;
                BaseEmployee approver = input.BaseEmployees.Where(e => e.EmployeeId == item.ApprovedBy).FirstOrDefault();
                // The approver is optional. The name is empty while ApprovedBy matches no
                // employee.
                m.ApproverName = approver != null ? approver.FirstName + " " + approver.LastName : "";
                // The status shown is the Title of the code whose CodeId equals the swap's
                // Approved value.
                m.Status = input.Codes.Where(c => c.CodeId == item.Approved).Select(s => s.Title).FirstOrDefault();
                // If no code has the "ProfileImage" category, this yields Guid.Empty.
                Guid profileImageCodeId = input.Codes.Where(c => c.Category == "ProfileImage").Select(s => s.CodeId).FirstOrDefault();
                string requestEmployeeImage = employee.EmployeesMedia.Where(x => x.TypeCodeId == profileImageCodeId && x.EmployeeId == employee.EmployeeId).Select(media => media.Url).FirstOrDefault();
                // A null or empty media Url falls back to a bundled image chosen by App.Gender.
                // "Male" gives img_Male.jpg, and any other value gives img_FeMale.jpg.
                m.EmployeeImage = (requestEmployeeImage == null || requestEmployeeImage == "") ? App.Gender == "Male" ? "img_Male.jpg" : "img_FeMale.jpg" : requestEmployeeImage;
                string swapEmployeeImage = swapEmployee.EmployeesMedia.Where(x => x.TypeCodeId == profileImageCodeId && x.EmployeeId == swapEmployee.EmployeeId).Select(media => media.Url).FirstOrDefault();
                m.SwapPersonImage = (swapEmployeeImage == null || swapEmployeeImage == "") ? App.Gender == "Male" ? "img_Male.jpg" : "img_FeMale.jpg" : swapEmployeeImage;
                // With a "Pending" status, edit, cancel, approve and deny are all enabled. With
                // "Cancelled", all four are off. With "Approved", only cancel, approve and deny
                // are on.
                m.EnableEdit = input.Codes.Where(c => c.CodeId == item.Approved).Any(c => c.Title == "Rejected" || c.Title == "Pending");
                m.EnableCancel = input.Codes.Where(c => c.CodeId == item.Approved).Any(c => c.Title == "Approved" || c.Title == "Pending");
                // Approve and deny are negated checks, so they stay enabled when Approved matches
                // no code at all.
                m.EnableApprove = !input.Codes.Where(c => c.CodeId == item.Approved).Any(c => c.Title == "Cancelled" || c.Title == "CancelRejected");
                m.EnableDeny = !input.Codes.Where(c => c.CodeId == item.Approved).Any(c => c.Title == "Cancelled" || c.Title == "CancelRejected");
                shiftSwapExtensionList.Add(m);
            }
            return shiftSwapExtensionList;
        }

        /// <summary>
        /// Does nothing once HasNext is false. The page number is raised before the fetch, so
        /// GetData asks for the next page.
        /// </summary>
        async System.Threading.Tasks.Task LoadMoreItems()
        {
            if (vm.HasNext)
            {
                ShowListLoader();
                IsBusy = true;
                vm.PageNumber = vm.PageNumber + 1;
                await GetData(true);
                IsBusy = false;
                HideListLoader();
            }
        }

        /// <summary>
        /// Fetches ten swaps for the current vm.PageNumber with the current filter and App.UserId,
        /// then adds them as rows through BuildData. On a load-more the existing collection grows.
        /// After a view model reset a new collection is made.
        /// </summary>
        async System.Threading.Tasks.Task GetData(bool isLoadMoreItems)
        {
            ShiftViewModel cancelShiftViewModel = new ShiftViewModel();
            if (IsApproval)
            {
                cancelShiftViewModel = await _registerManager.ShiftSwapRequest(filter, vm.PageNumber, 10, App.UserId);
            }
            else
            {
                cancelShiftViewModel = await _registerManager.ShiftSwap(filter, vm.PageNumber, 10, App.UserId);
            }
            // Reusing the existing collection is what makes a load-more append rows rather than
            // replace them.
            vm.ShiftSwap = vm.ShiftSwap == null ? new ObservableCollection<ShiftSwapExtension>() : vm.ShiftSwap;
            BuildData(cancelShiftViewModel, vm.ShiftSwap);

            if (cancelShiftViewModel.ShiftSwaps.HasPreviousPage)
            {
                vm.HasPrevious = true;
            }
            else
            {
                vm.HasPrevious = false;
            }

            if (cancelShiftViewModel.ShiftSwaps.HasNextPage)
            {
                vm.HasNext = true;
            }
            else
            {
                vm.HasNext = false;
            }
            // A load-more is not rebound because its rows reach the list through the
            // ObservableCollection that is already bound. A full reload needs the new collection
            // set as the source.
            if(!isLoadMoreItems)
                DetailsListView.ItemsSource = vm.ShiftSwap;
        }

        /// <summary>
        /// The button's CommandParameter carries the ShiftSwapId, and 0 leads to no navigation. The
        /// user's swaps are fetched again, and the matching one is opened in ApplyShiftSwapPage on
        /// the main page's Detail navigation stack.
        /// </summary>
        async void Edit_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            var btn = sender as Button;
            var shiftSwapId = Convert.ToInt32(btn.CommandParameter);
            if (shiftSwapId != 0)
            {
                var cancelRequests = await _registerManager.GetShiftSwapById(App.UserId);
                var model = cancelRequests.Where(x => x.ShiftSwapId == shiftSwapId).FirstOrDefault();
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new ApplyShiftSwapPage(model));
            }
            MarkPageFree();
        }
        async void Cancel_Clicked(object sender, EventArgs e)
        {
            // Answering "No" returns at once, without marking the page busy.
            if (await DisplayAlert("Cancel", "Are you sure, you want to Cancel?", "Yes", "No"))
            {
                bool success = true;
                MarkPageBusy();
                var btn = sender as Button;
                var shiftSwapId = Convert.ToInt32(btn.CommandParameter);
                if (shiftSwapId != 0)
                {
                    var result = new Portal.Shared.Core.Responses.SingleCommandResponse();
                    var cancelRequests = await _registerManager.GetShiftSwapById(App.UserId);
                    var model = cancelRequests.Where(x => x.ShiftSwapId == shiftSwapId).FirstOrDefault();
                    var codes = await _codesManager.GetByCategory("ApprovalStatus");
                    // The ApprovalStatus codes are looked up by Title. As the variables are named,
                    // toApprove holds the Cancelled code and toCancel holds the CancelRequested
                    // code.
                    Guid approved = codes.Where(x => x.Title == "Approved").Select(x => x.CodeId).FirstOrDefault();
                    Guid toApprove = codes.Where(x => x.Title == "Cancelled").Select(x => x.CodeId).FirstOrDefault();
                    Guid toCancel = codes.Where(x => x.Title == "CancelRequested").Select(x => x.CodeId).FirstOrDefault();
                    model.Modified = App.CurrentDateTime;
                    // ModifiedBy is set from the request's own EmployeeId, not from App.UserId.
                    model.ModifiedBy = model.EmployeeId.ToString();
                    // An already approved swap moves to CancelRequested. A swap with any other
                    // status moves straight to Cancelled. The two branches pass different flag
                    // sets to ShiftSwapEmailTrigger.
                    if (model.Approved == approved)
                    {
                        model.Approved = toCancel;
                        result = await _registerManager.SaveShiftSwap(model);
                        if (!result.Success)
                        {
                            success = false;
                            await DisplayAlert("Unable to Delete the Shift Swap Request", "Please Try Again. If the Problem Continues, Contact Administrator.", "Ok");
                        }
                        else
                        {
                            string email;
                            // The CC address for the notification is read from
                            // LeaveConfiguration:CCEMailId.
                            email = _msSettings.GetValue<string>("CCEMailId");
                            _registerManager.ShiftSwapEmailTrigger(model, email, false, true, true);
                        }
                    }
                    else
                    {
                        model.Approved = toApprove;
                        result = await _registerManager.SaveShiftSwap(model);
                        if (!result.Success)
                        {
                            success = false;
                            await DisplayAlert("Unable to Delete the Shift Swap Request", "Please Try Again. If the Problem Continues, Contact Administrator.", "Ok");
                        }
                        else
                        {
                            string email;
                            email = _msSettings.GetValue<string>("CCEMailId");
                            _registerManager.ShiftSwapEmailTrigger(model, email, false, false, false);
                        }
                    }
                }
                // The list is reloaded from page 1 only when the save worked. After a failure, the
                // current rows stay as they were.
                if (success)
                {
                    vm = new ShiftSwapViewModel()
                    {
                        PageNumber = 1,
                    };
                    await GetData(false);
                }
                MarkPageFree();
            }
        }

        async void OnApprove_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            var btn = sender as Button;
            // Despite the name leaveId, the CommandParameter holds the row's ShiftSwapId.
            var leaveId = Convert.ToInt32(btn.CommandParameter);
            await ApproveShiftSwap(true, leaveId);
            MarkPageFree();
        }
        async void OnDeny_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            var btn = sender as Button;
            // This is the same ShiftSwapId lookup as for approval, but with approve set to false.
            var leaveId = Convert.ToInt32(btn.CommandParameter);
            await ApproveShiftSwap(false, leaveId);
            MarkPageFree();
        }
        /// <summary>
        /// All swaps are fetched, and the one with the given id is passed to ApproveShiftSwap with
        /// the decision and App.UserId. On failure, the message from the result is shown. On
        /// success, a note such as "ShiftSwap Approved Successfully" is shown and the list is
        /// rebuilt from page 1.
        /// </summary>
        async System.Threading.Tasks.Task ApproveShiftSwap(bool approve, int leaveId)
        {
            string email;
            email = _msSettings.GetValue<string>("CCEMailId");
            var requests = await _registerManager.GetAllShiftSwap();
            var model = requests.Where(x => x.ShiftSwapId == leaveId).FirstOrDefault();
            var result = await _registerManager.ApproveShiftSwap(model, approve, App.UserId);
            if (!result.Success)
            {
                await DisplayAlert("Approval Failed", result.Message, "Ok");
            }
            else
            {
                string approval = approve ? "Approved" : "Rejected";
                await DisplayAlert("Success", "ShiftSwap " + approval + " Successfully", "Ok");
                vm = new ShiftSwapViewModel()
                {
                    PageNumber = 1,
                };
                await GetData(false);
            }
        }
    }
}
