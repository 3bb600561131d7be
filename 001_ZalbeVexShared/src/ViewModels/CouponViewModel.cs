/*
 * Holds coupon data for a screen: three counters and the coupon and code lists, with paging and
 * busy state from BaseViewModel.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;

namespace ZalbeVex.Shared.ViewModels
{
	public class CouponViewModel : BaseViewModel
	{
        public int FoodCouponApplied { get; set; } = 0;
        public int FoodCouponApproved { get; set; } = 0;
        public int FoodCouponPending { get; set; } = 0;

        /// <summary>
        /// Null until assigned, while the counters above start at zero.
        /// </summary>
        public ObservableCollection<Coupon> Coupon { get; set; }
        public List<Code> Codes { get; set; }
	}
}
