/*
 * Lets the signed-in user request a number of food coupons for the current month. On appearing, it
 * loads status codes, the month's criteria and the user's coupons. It shows the count picker only
 * when today falls within the criteria's open and close dates and no coupon exists for this month;
 * otherwise it shows a message. Choosing a count fills the shared coupon object and enables the
 * button. Tapping the button stamps the remaining fields from the loaded codes and submits,
 * returning to the home page on success.
 */
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Shared.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.Helper;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Coupons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplyFoodCouponPage : BasePage
    {
        #region Fields
        /// <summary>
        /// Created in the constructor, given its count by the picker handler and completed in
        /// ApplyFoodCoupon; the local `coupon` in OnAppearing hides it.
        /// </summary>
        Coupon coupon;
        private readonly IFoodCouponManager _foodCouponManager;
        private readonly ICodesManager _codesManager;
        /// <summary>
        /// Filled in OnAppearing and read by ApplyFoodCoupon to look up the Pending status ids.
        /// </summary>
        List<Code> codes;
        #endregion

        #region Constructor
        public ApplyFoodCouponPage()
        {
            _foodCouponManager = ServiceLocator.Resolve<IFoodCouponManager>();
            _codesManager = ServiceLocator.Resolve<ICodesManager>();
            InitializeComponent();
            HideApplyNow();
            coupon = new Coupon();
        }

        #endregion

        #region Overridden_Methods
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The load runs only when MarkPageBusy returns true, and MarkPageFree at its end
            // releases the page.
            if (MarkPageBusy())
            {
                List<string> categories = new List<string>() { "CouponStatus", "FinanceStatus", "Project Assignation" };
                codes = await _codesManager.GetByCategories(categories, useCacheIfAvailable: true);

                var couponCriteria = await _foodCouponManager.GetCouponCriteriaByMonthAndYear(App.CurrentDateTime.ToString("MMMM"), App.CurrentDateTime.Year);
                // This is the list of the user's existing coupons, not the field being built for
                // submission.
                var coupon = await _foodCouponManager.GetCouponByEmpId(App.UserId);

                bool value = false;
                int maxLimit = 0;
                if (couponCriteria != null)
                {
                    maxLimit = couponCriteria.MaximumAllowed;
                    // Both bounds are inclusive, so a check on the close date itself still counts
                    // as open.
                    if (App.CurrentDateTime <= couponCriteria.CouponCloseDate && App.CurrentDateTime >= couponCriteria.CouponOpenDate)
                    {
                        // Month names are compared as "MMMM" text, the same format ApplyFoodCoupon
                        // stores, so a coupon applied here is recognised on the next visit.
                        if (!(coupon.Any(f => f.EffectiveMonth == App.CurrentDateTime.ToString("MMMM") && f.EffectiveYear == App.CurrentDateTime.Year)))
                            value = true;
                    }
                }

                ObservableCollection<int> NoOFCoupons = new ObservableCollection<int>();
                // A MaximumAllowed of 3 gives picker items 1, 2 and 3; with no criteria maxLimit
                // stays 0 and the picker is empty.
                for (var i = 1; i <= maxLimit; i++)
                {
                    NoOFCoupons.Add(i);
                }

                ApplyPicker.ItemsSource = NoOFCoupons;
                ApplyStack.IsVisible = value;
                DisableStack.IsVisible = !value;
                if (!value)
                {
                    // An existing coupon for this month takes priority; any other reason for
                    // hiding the form gets the not-open message.
                    if (coupon.Any(f => f.EffectiveMonth == App.CurrentDateTime.ToString("MMMM") && f.EffectiveYear == App.CurrentDateTime.Year))
                    {
                        DisableText.Text = "You have already Applied for Food Coupon";
                    }
                    else
                    {
                        DisableText.Text = "Apply Food Coupon is not Open Yet. Stay Tuned!!!";
                    }
                }
                MarkPageFree();
            }
        }
        #endregion

        #region Events
        public void ApplySelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = sender as Picker;
            if (picker == null || picker.SelectedItem == null)
            {
                return;
            }
            // The picker items are the ints from NoOFCoupons, so this cast matches them.
            int NofCoupons = (int)picker.SelectedItem;
            coupon.RequestedNo = NofCoupons;
            ButtonApplyFoodCoupon.IsEnabled = true;
        }

        public async void ButtonApplyFoodCoupon_Clicked(object sender, EventArgs e)
        {
            // A tap while an earlier one is still applying is ignored, so one request is sent.
            if (IsBusy)
                return;
            MarkPageBusy();
            bool success = await ApplyFoodCoupon();
            if (success)
            {
                // The home page replaces the whole navigation root rather than popping this page.
                Application.Current.MainPage = new MainPage(new HomePage());
                await DisplayAlert("", "Applied For Food Coupon Successfully", "Ok");
            }
            MarkPageFree();
        }
        #endregion

        #region Private_methods
        private async Task<bool> ApplyFoodCoupon()
        {
            bool success = true;
            int UserId = App.UserId;
            // If no Pending code exists in the category, FirstOrDefault yields the default id
            // instead of throwing.
            var approvalstatusFK = codes.Where(x => x.Category == "CouponStatus" && x.Title == "Pending").Select(x => x.CodeId).FirstOrDefault();
            var financestatusFK = codes.Where(x => x.Category == "FinanceStatus" && x.Title == "Pending").Select(x => x.CodeId).FirstOrDefault();

            coupon.EffectiveMonth = App.CurrentDateTime.ToString("MMMM");
            coupon.EffectiveYear = App.CurrentDateTime.Year;
            coupon.ApprovalStatus = approvalstatusFK;
            coupon.FinanceStatus = financestatusFK;
            coupon.EmployeeId = UserId;
            coupon.Created = App.CurrentDateTime;
            coupon.CreatedBy = UserId.ToString();
            coupon.Modified = App.CurrentDateTime;
            coupon.ModifiedBy = UserId.ToString();

            var response = await _foodCouponManager.AddCoupon(coupon);
            // On failure the error alert is shown here and false is returned, so the caller leaves
            // the page in place for another try.
            if (!response.Success)
            {
                await DisplayAlert("Unable to Apply FoodCoupon", "Please Verify the Entered Details and Try Again. If the Problem Continues, Contact Administrator.", "Ok");
                success = false;
            }
            return success;
        }
        #endregion
    }
}
