/*
 * Each handler here serves one of three register views: attendance, shifts and time sheets. It
 * marks the page busy and asks the register manager for the first page of the current user's
 * records. It copies them into a fresh view model along with the next-page flag and page number,
 * then pushes the matching page. The shared vm field is replaced on every tap. MarkPageFree runs
 * only after the push completes.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Register.Core.Models;
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : BasePage
    {
        /// <summary>
        /// Resolved once when the page is built and shared by all three tap handlers.
        /// </summary>
        private IRegisterManager _registerManager = ServiceLocator.Resolve<IRegisterManager>();
        private RegisterPageViewModel vm;
        public RegisterPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The supplied view model becomes the BindingContext only; the vm field stays unset until
        /// a tap handler assigns it.
        /// </summary>
        public RegisterPage(RegisterPageViewModel vm)
        {
            InitializeComponent();
            BindingContext = vm;
        }

        private async void OnAttendanceTapped(object sender, EventArgs e)
        {
            this.MarkPageBusy();

            FiltersModel model = new FiltersModel();
            vm = new RegisterPageViewModel();
            // The arguments 1 and 10 request the first page; PageNumber is set to 1 below so the
            // pushed page starts counting from there.
            AttendanceViewModel ret = await _registerManager.Attendance(model, 1,10, App.UserId);
            vm.Attendances = new System.Collections.ObjectModel.ObservableCollection<Attendance>();
            ret.attendanceList.ToList().ForEach(a =>
            {
                vm.Attendances.Add(a);
            });

            // HasNext lets the pushed page know whether another request can return more records.
            if (ret.attendanceList.HasNextPage)
            {
                vm.HasNext = true;
            }
            else
            {
                vm.HasNext = false;
            }

            vm.PageNumber = 1;
            // The cast requires the application's root page to be a MainPage; pushing onto its
            // Detail stack keeps the navigation inside that page's detail area.
            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new AttendancePage(vm));
            this.MarkPageFree();
        }

        private async void OnShiftTapped(object sender, EventArgs e)
        {
            this.MarkPageBusy();

            FiltersModel model = new FiltersModel();
            vm = new RegisterPageViewModel();
            ShiftViewModel ret = await _registerManager.Shift(model, 1, 10, App.UserId);
            vm.Shifts = new System.Collections.ObjectModel.ObservableCollection<Shift>();
            ret.Shifts.ToList().ForEach(a =>
            {
                vm.Shifts.Add(a);
            });

            if (ret.Shifts.HasNextPage)
            {
                vm.HasNext = true;
            }
            else
            {
                vm.HasNext = false;
            }

            vm.PageNumber = 1;
            // The codes travel with the view model so the shift page can use them.
            vm.Codes = ret.Codes;
            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new ShiftPage(vm));
            this.MarkPageFree();
        }

        private async void OnTimeSheetTapped(object sender, EventArgs e)
        {
            this.MarkPageBusy();

            FiltersModel model = new FiltersModel();
            vm = new RegisterPageViewModel();
            TimeSheetViewModel ret = await _registerManager.TimeSheet(model, 1, 10, App.UserId);

            // Groups keep the order in which each ProjectCode first appears, and each group
            // becomes one section of time sheets.
            var grouped = ret.TimeSheets.GroupBy(p => p.ProjectCode,
                                            (key, g) => new { ProjectCode = key, TimeSheets = g.ToList() }).ToList();

            vm.TimeSheets = new System.Collections.ObjectModel.ObservableCollection<TimeSheetsList>();

            foreach (var item in grouped)
            {
                TimeSheetsList tsh = new TimeSheetsList(item.TimeSheets);
                // The label comes from the first code whose CodeId matches, so Title "A" and Data
                // "B" give "A - B"; with no match it is null.
                tsh.Project = ret.Codes.Where(c=>c.CodeId == item.ProjectCode)
                    .Select(y => y.Title + " - " + y.Data).FirstOrDefault();
                vm.TimeSheets.Add(tsh);
            }

            if (ret.TimeSheets.HasNextPage)
            {
                vm.HasNext = true;
            }
            else
            {
                vm.HasNext = false;
            }

            vm.PageNumber = 1;
            vm.Codes = ret.Codes;
            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(new TimeSheetPage(vm));
            this.MarkPageFree();
        }
    }
}
