/*
 * Async contract for coupons and coupon criteria, shared codes, a criteria lookup by month and
 * year, and a paged coupon view model.
 */
using Portal.Shared.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Shared.Core.Responses;
using Portal.Gateways.Users.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public interface IFoodCouponService
    {
        Task<List<Code>> GetCodes();

        #region Coupon
        Task<List<Coupon>> GetAllCoupon();
        /// <summary>
        /// Returns a list even for one id, as GetCouponCriteriaById does.
        /// </summary>
        Task<List<Coupon>> GetCouponById(int id);
        Task<List<Coupon>> GetCouponByEmpId(int employeeId);
        Task<SingleCommandResponse> AddCoupon(Coupon coupon);
        Task<SingleCommandResponse> SaveCoupon(Coupon coupon);
        /// <summary>
        /// Deletes take the whole object, not an id.
        /// </summary>
        Task<SingleCommandResponse> DeleteCoupon(Coupon coupon);
        #endregion

        #region CouponCriteria
        Task<List<CouponCriteria>> GetAllCouponCriteria();
        Task<List<CouponCriteria>> GetCouponCriteriaById(int id);
        Task<List<CouponCriteria>> GetCouponCriteriaByEmpId(int employeeId);
        Task<SingleCommandResponse> AddCouponCriteria(CouponCriteria couponCriteria);
        Task<SingleCommandResponse> SaveCouponCriteria(CouponCriteria couponCriteria);
        Task<SingleCommandResponse> DeleteCouponCriteria(CouponCriteria couponCriteria);
        /// <summary>
        /// Month is a string while year is an int, and a single criteria object comes back.
        /// </summary>
        Task<CouponCriteria> GetCouponCriteriaByMonthAndYear(string month, int year);
        /// <summary>
        /// Paging comes as explicit page and pageSize values next to the filters.
        /// </summary>
        Task<CouponViewModel> FoodCoupons(FiltersModel filters, int page, int pageSize, int userId);
        #endregion
    }
}
