/*
 * Page model for coupons that combines a paged coupon set with codes, criteria, one employee,
 * filters, a month and an applied flag.
 */
using Portal.Microservices.Employees.Core.Models;
using System.Collections.Generic;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Domain.PagedList;

namespace Portal.Gateways.Users.Core.Models
{
    public class CouponViewModel
    {
        public List<Code> codes { get; set; }
        /// <summary>
        /// Paged, while codes is a plain list.
        /// </summary>
        public PagedList<Coupon> coupon { get; set; }
        public CouponCriteria couponCriteria { get; set; }
        public BaseEmployee baseEmployee { get; set; }
        public FiltersModel FiltersModel { get; set; }
        /// <summary>
        /// Month is held as text here, not as the nullable int that FiltersModel uses.
        /// </summary>
        public string month { get; set; }
        public bool isApplied { get; set; }

    }
}
