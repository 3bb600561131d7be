/*
 * Declares the coupon calls: an employee's coupons, adding a coupon, the criteria for a month
 * given as a string with a numeric year, and a filtered, paged view for a user.
 */
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Presentation.Users.Business.Services;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalbeVex.Shared.Managers
{
    /// <summary>
    /// The food coupon calls the coupon pages make.
    /// </summary>
    public interface IFoodCouponManager
    {
        Task<List<Coupon>> GetCouponByEmpId(int employeeId);
        Task<SingleCommandResponse> AddCoupon(Coupon coupon);
        Task<CouponCriteria> GetCouponCriteriaByMonthAndYear(string month, int year);
        Task<CouponViewModel> FoodCoupons(FiltersModel filters, int page, int pageSize, int userId);
    }
}
