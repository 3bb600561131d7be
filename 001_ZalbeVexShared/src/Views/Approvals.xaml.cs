/*
 * Tapping an approval tile opens the matching list of pending requests. The tap's string parameter
 * picks a request type; the register manager then fetches its first page (10 items) for the
 * current user, and the result is pushed onto the main page's detail navigation stack. Leaves and
 * comp-offs are copied into a DashboardDetailViewModel for the shared LeaveRequests page, while
 * shift swaps and timesheets hand the raw result straight to their own pages. The page is marked
 * busy while fetching and navigating.
 */
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.Views.Register;
using Portal.Gateways.Users.Core.Models;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Approvals : BasePage
    {
        /// <summary>
        /// Both managers are resolved from the service locator each time a page instance is
        /// constructed.
        /// </summary>
        private IRegisterManager _registerManager = Helper.ServiceLocator.Resolve<IRegisterManager>();
        private ICodesManager _codesManager = Helper.ServiceLocator.Resolve<ICodesManager>();
         ApprovalsViewModel viewModel;
        public Approvals()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The supplied view model becomes the binding context; the parameterless constructor
        /// leaves viewModel null and the binding context unset.
        /// </summary>
        public Approvals(ApprovalsViewModel vm)
        {
            InitializeComponent();
            viewModel = vm;
            BindingContext = viewModel;
        }

        async void ApprovalDetails_Clicked(object sender, EventArgs e)
        {
            MarkPageBusy();
            // A parameter that is not a string becomes null and matches no branch, so nothing is
            // pushed.
            string type = ((TappedEventArgs)e).Parameter as string;

            if(type == "Leaves")
            {
               // Page 1 with size 10 is requested, which is why PageNumber is set to 1 further
               // down.
               var data = await _registerManager.LeaveRequest(filter, 1, 10, App.UserId);
                var models = new DashboardDetailViewModel();
                models.Leaves = new System.Collections.ObjectModel.ObservableCollection<Portal.Microservices.Register.Core.Models.Leaves>();
                // Items are copied into fresh ObservableCollections so that bindings on the list
                // page see later additions.
                data.Leaves.ToList().ForEach(a => { models.Leaves.Add(a); });
                models.Employees = new System.Collections.ObjectModel.ObservableCollection<Portal.Microservices.Employees.Core.Models.BaseEmployee>();
                data.BaseEmployees.ToList().ForEach(a => { models.Employees.Add(a); });

                // HasNext mirrors the paged result's HasNextPage flag.
                if (data.Leaves.HasNextPage)
                {
                    models.HasNext = true;
                }
                else
                {
                    models.HasNext = false;
                }


                models.Codes = data.Codes;
                models.IsLeaveType = true;
                // These flags and strings set how the shared LeaveRequests page treats the data;
                // the comp-off branch reuses that page with LeaveType "CompOff" and
                // IsCompOffEditable.
                models.LeaveType = "LeaveSummary";
                models.Title = "Leave Requests";
                models.IsLeaveSummary = true;
                models.PageNumber = 1;
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new Register.LeaveRequests(models));
            }
            else if(type == "CompOffs")
            {
                var data = await _registerManager.CompOffRequest(filter, 1, 10, App.UserId);
                var model = new DashboardDetailViewModel();
                model.CompOffs = new System.Collections.ObjectModel.ObservableCollection<Portal.Microservices.Register.Core.Models.CompOff>();
                data.CompOffs.ToList().ForEach(a => { model.CompOffs.Add(a); });
                model.Employees = new System.Collections.ObjectModel.ObservableCollection<Portal.Microservices.Employees.Core.Models.BaseEmployee>();
                data.BaseEmployees.ToList().ForEach(a => { model.Employees.Add(a); });

                if (data.CompOffs.HasNextPage)
                {
                    model.HasNext = true;
                }
                else
                {
                    model.HasNext = false;
                }

                model.Codes = data.Codes;
                model.LeaveType = "CompOff";
                model.Title = "CompOff Requests";
                model.PageNumber = 1;
                model.IsCompOffEditable = true;
               await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new Register.LeaveRequests(model));
            }
            else if(type == "ShiftSwap")
            {
                // The manager's result goes straight into ShiftSwapPage, with no view-model copy.
                var model = new ShiftSwapPage(await _registerManager.ShiftSwapRequest(filter, 1, 10, App.UserId), true);
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(model);
            }
            else if(type == "TimeSheets")
            {               
                var model = new TimeSheetRequestsPage(await _registerManager.TimeSheetApproval(filter, 1, 10, App.UserId));
                await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(model);
            }

            // Reached after any branch, including when no type matched.
            MarkPageFree();
        }
    }
}
