using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Finance.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Presentation.Users.Business.Services;
using Portal.Shared.Core.Models;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.ViewModels.Finance;
using CouponViewModel = ZalbeVex.Shared.ViewModels.CouponViewModel;

namespace ZalbeVex.Shared.Helper
{
    /// <summary>
    /// Loads the signed-in employee into the App statics and builds the view models of the pages
    /// opened from the home page and the side menu. Lists hold the first page, as the pages'
    /// own reloads fetch it.
    /// </summary>
    public class HomePageHelper
    {
        private readonly IRegisterManager _registerManager = ServiceLocator.Resolve<IRegisterManager>();
        private readonly IEmployeesManager _employeesManager = ServiceLocator.Resolve<IEmployeesManager>();
        private readonly ICodesManager _codesManager = ServiceLocator.Resolve<ICodesManager>();
        private readonly IFoodCouponManager _foodCouponManager = ServiceLocator.Resolve<IFoodCouponManager>();

        /// <summary>
        /// Sets the App statics that describe the employee; the record is fetched when not given.
        /// Code-valued fields become their titles, the location that of the working-location
        /// country. A manager is an employee with reportees; an employee is in shift when assigned
        /// to a shift project.
        /// </summary>
        public async Task LoadUserData(int employeeId, BaseEmployee employee = null)
        {
            employee = employee ?? await _employeesManager.GetEmployeesById(employeeId);
            var organization = employee.EmployeesOrganization;
            var codes = await _codesManager.GetByCategories(new List<string> { "Gender", "Designation", "Country", "ProfileImage" });
            var reportees = await _employeesManager.MyReportees(new FiltersModel(), employeeId);
            var profileImageCodeId = codes.Where(c => c.Category == "ProfileImage").Select(c => c.CodeId).FirstOrDefault();
            var profileImage = employee.EmployeesMedia?.Where(m => m.TypeCodeId == profileImageCodeId).Select(m => m.Url).FirstOrDefault();

            App.UserId = employeeId;
            App.UserName = employee.FirstName + " " + employee.LastName;
            App.EmailId = organization.OfficialMailId;
            App.Designation = CodeTitle(codes, organization.Designation);
            App.GeoLocation = CodeTitle(codes, organization.CurrentWorkingLocation);
            App.Gender = CodeTitle(codes, employee.Gender);
            App.ProfileImage = string.IsNullOrEmpty(profileImage) ? (App.Gender == "Male" ? "img_Male.jpg" : "img_FeMale.jpg") : profileImage;
            App.ReportingManager = organization.ReportingManager;
            App.IsManager = reportees?.BaseEmployees?.Count > 0;
            App.InShift = employee.ProjectAssignation?.Any(p => p.Projects != null && p.Projects.IsShift) == true;
            App.IsUserLoggedIn = true;
        }

        /// <summary>
        /// This month's attendance and timesheet counts, and, for shift workers, the current or
        /// next shift (its end or start).
        /// </summary>
        public async Task<RegisterPageViewModel> GetRegisterAsync()
        {
            var vm = new RegisterPageViewModel();
            var now = App.CurrentDateTime;
            var attendance = (await _registerManager.GetAttendanceById(App.UserId)).Where(a => a.Date.Month == now.Month && a.Date.Year == now.Year).ToList();
            vm.AttendancePresent = attendance.Count(a => a.Present);
            vm.AttendanceAbsent = attendance.Count - vm.AttendancePresent;

            if (App.InShift)
            {
                // Start and end are times of day on the shift's date; an end not after the start
                // falls on the next day.
                var shifts = (await _registerManager.GetShiftById(App.UserId)).Select(s => new
                {
                    Start = s.Date.Date + s.StartTime.TimeOfDay,
                    End = s.Date.Date + s.EndTime.TimeOfDay + (s.EndTime.TimeOfDay <= s.StartTime.TimeOfDay ? TimeSpan.FromDays(1) : TimeSpan.Zero)
                }).ToList();
                var current = shifts.FirstOrDefault(s => s.Start <= now && now < s.End);
                var next = shifts.Where(s => s.Start > now).OrderBy(s => s.Start).FirstOrDefault();
                vm.CurrentShift = current != null;
                vm.NextShiftAvailable = current == null && next != null;
                vm.NextShiftNotAvailable = current == null && next == null;
                vm.NextShift = current != null ? current.End : next != null ? next.Start : default(DateTime);
            }

            // Timesheet rows of this month: all, then those in each approval status (the totals
            // of the filtered lists).
            var statuses = await _codesManager.GetByCategory("ApprovalStatus");
            async Task<int> CountTimeSheets(Guid? status)
            {
                var filter = new FiltersModel { Year = now.Year, Month = now.Month, Status = status };
                return (await _registerManager.TimeSheet(filter, 1, 10, App.UserId)).TimeSheets.TotalItemCount;
            }
            vm.TimeSheetApplied = await CountTimeSheets(null);
            vm.TimeSheetPending = await CountTimeSheets(CodeId(statuses, "ApprovalStatus", "Pending"));
            vm.TimeSheetApproved = await CountTimeSheets(CodeId(statuses, "ApprovalStatus", "Approved"));
            vm.TimeSheetRejected = await CountTimeSheets(CodeId(statuses, "ApprovalStatus", "Rejected"));
            return vm;
        }

        /// <summary>
        /// Leave balances from the employee's dashboard rows (latest year per leave type), and
        /// the number of the employee's leaves still pending.
        /// </summary>
        public async Task<RegisterPageViewModel> GetLmsAsync()
        {
            var codes = await _codesManager.GetByCategories(new List<string> { "Leave Type", "ApprovalStatus" });
            var dashBoards = (await _registerManager.LeaveManagement(App.GeoLocation, App.GeoLocation, App.UserId)).DashBoards ?? new List<DashBoard>();
            Func<string, DashBoard> board = title => dashBoards.Where(d => d.Type == CodeId(codes, "Leave Type", title))
                .OrderByDescending(d => d.Year).FirstOrDefault() ?? new DashBoard();
            var earnedLeave = board("Earned Leave");
            var compOff = board("Compensatory Off");
            var pending = CodeId(codes, "ApprovalStatus", "Pending");

            return new RegisterPageViewModel
            {
                ELEntitled = earnedLeave.Entitlement,
                EL = earnedLeave.Balance,
                ELAvailed = earnedLeave.Taken,
                Adjustments = earnedLeave.Adjustments,
                CompOff = compOff.Balance,
                COAvailed = compOff.Taken,
                WFH = board("Work From Home").Taken,
                OD = board("On Duty").Taken,
                LOP = board("Loss Of Pay").Taken,
                PendingLeave = (await _registerManager.GetLeaveById(App.UserId)).Count(l => l.Approved == pending)
            };
        }

        /// <summary>
        /// The first page of the employee's food coupons, with the counts of all of them.
        /// </summary>
        public async Task<CouponViewModel> GetCouponsAsync()
        {
            var codes = await _codesManager.GetByCategories(new List<string> { "CouponStatus", "FinanceStatus" }, useCacheIfAvailable: true);
            var result = await _foodCouponManager.FoodCoupons(new FiltersModel(), 1, 10, App.UserId);
            var coupons = await _foodCouponManager.GetCouponByEmpId(App.UserId);
            var approved = CodeId(codes, "CouponStatus", "Approved");
            var pending = CodeId(codes, "CouponStatus", "Pending");

            return new CouponViewModel
            {
                FoodCouponApplied = coupons.Count,
                FoodCouponApproved = coupons.Count(c => c.ApprovalStatus == approved),
                FoodCouponPending = coupons.Count(c => c.ApprovalStatus == pending),
                Coupon = new ObservableCollection<Coupon>(result.coupon),
                Codes = codes,
                PageNumber = 1,
                HasNext = result.coupon.HasNextPage
            };
        }

        /// <summary>
        /// The counts of requests awaiting the employee's approval.
        /// </summary>
        public async Task<ApprovalsViewModel> GetApprovalsAsync()
        {
            var pending = await _registerManager.GetPendingApprovals(App.UserId);
            return new ApprovalsViewModel
            {
                PendingLeaves = pending.LeaveRequests,
                PendingCompOffs = pending.CompOffRequests,
                PendingShiftSwaps = pending.ShiftSwapRequests,
                PendingTimeSheets = pending.TimeSheetsRequests
            };
        }

        /// <summary>
        /// The team: everyone reporting to the employee's manager, with the manager's name. The
        /// My Reportees button shows for managers only.
        /// </summary>
        public async Task<MyTeamViewModel> GetMyTeamAsync()
        {
            var team = await _employeesManager.MyReportees(new FiltersModel(), App.ReportingManager);
            var manager = await _employeesManager.GetEmployeesById(App.ReportingManager);
            var codes = team.Codes ?? new List<Code>();
            codes.AddRange(await _codesManager.GetByCategories(new List<string> { "ProfileImage", "Designation", "Gender" }));

            return new MyTeamViewModel
            {
                MyTeam = new ObservableCollection<BaseEmployee>(team.BaseEmployees),
                ReportingManager = manager == null ? null : manager.FirstName + " " + manager.LastName,
                Codes = codes,
                IsTeam = App.IsManager
            };
        }

        /// <summary>
        /// This year's declarations of the employee, grouped by the section of their category code
        /// (its Data), each described by the code's Description.
        /// </summary>
        public async Task<DeclarationViewModel> GetDeclarationAsync()
        {
            var finance = await ServiceLocator.Resolve<IFinanceService>().EmployeeDeclaration(App.CurrentDateTime.Year, App.UserId);
            var codes = finance.Codes ?? new List<Code>();
            var declarations = (finance.Declarations ?? new List<Declaration>()).Select(d =>
            {
                var declaration = JsonConvert.DeserializeObject<DeclarationExtension>(JsonConvert.SerializeObject(d));
                declaration.Description = codes.Where(c => c.CodeId == d.Category).Select(c => c.Description).FirstOrDefault();
                return declaration;
            });

            return new DeclarationViewModel
            {
                DeclarationList = declarations.GroupBy(d => codes.Where(c => c.CodeId == d.Category).Select(c => c.Data).FirstOrDefault())
                    .OrderBy(g => g.Key)
                    .Select(g => new DeclarationList(g.ToList()) { Section = g.Key })
                    .ToList(),
                Codes = codes
            };
        }

        /// <summary>
        /// The first page of the employee's own leave requests, as LeaveDetailsPage shows them.
        /// </summary>
        public async Task<DashboardDetailViewModel> GetLeaveRequestsAsync()
        {
            var result = await _registerManager.LeaveSummary(new FiltersModel(), App.UserId, 1, 10, App.GeoLocation);
            return new DashboardDetailViewModel
            {
                Title = "Leave Requests",
                LeaveType = "LeaveSummary",
                IsLeaveType = true,
                IsLeaveSummary = true,
                Leaves = new ObservableCollection<Leaves>(result.Leaves),
                Codes = result.Codes ?? new List<Code>(),
                PageNumber = 1,
                HasNext = result.Leaves.HasNextPage
            };
        }

        private static Guid CodeId(List<Code> codes, string category, string title)
        {
            return codes.Where(c => c.Category == category && c.Title == title).Select(c => c.CodeId).FirstOrDefault();
        }

        private static string CodeTitle(List<Code> codes, Guid codeId)
        {
            return codes.Where(c => c.CodeId == codeId).Select(c => c.Title).FirstOrDefault();
        }
    }
}
