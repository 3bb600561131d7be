/*
 * Forwards coupon, coupon-criteria, code and paged coupon-view requests to an injected
 * IFoodCouponService, awaiting each call and returning its result unchanged. The class keeps no
 * state besides that service reference. It adds no checks or transformation and needs no call
 * order, so validation, null handling and errors all come from the service.
 */
using Portal.Presentation.Users.Business.Services;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Core.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace ZalbeVex.Shared.Managers
{
    public class FoodCouponManager : IFoodCouponManager
    {
        /// <summary>
        /// Set once in the constructor and read by every method. A null passed in is not rejected
        /// here, so it would only surface as a faulted task on the first call made.
        /// </summary>
        private readonly IFoodCouponService _foodCouponService;
        public FoodCouponManager(IFoodCouponService foodCouponService)
        {
            _foodCouponService = foodCouponService;
        }

        public async Task<List<Coupon>> GetAllCoupon()
        {
            return await _foodCouponService.GetAllCoupon();
        }
        /// <summary>
        /// Returns a list rather than one coupon, just as the service gives it, so callers must
        /// handle zero, one or several entries for a single id.
        /// </summary>
        public async Task<List<Coupon>> GetCouponById(int id)
        {
            return await _foodCouponService.GetCouponById(id);
        }
        public async Task<List<Coupon>> GetCouponByEmpId(int employeeId)
        {
            return await _foodCouponService.GetCouponByEmpId(employeeId);
        }

        public async Task<SingleCommandResponse> AddCoupon(Coupon coupon)
        {
            return await _foodCouponService.AddCoupon(coupon);
        }

        public async Task<SingleCommandResponse> SaveCoupon(Coupon coupon)
        {
            return await _foodCouponService.SaveCoupon(coupon);
        }

        public async Task<SingleCommandResponse> DeleteCoupon(Coupon coupon)
        {
            return await _foodCouponService.DeleteCoupon(coupon);
        }

        public async Task<List<CouponCriteria>> GetAllCouponCriteria()
        {
            return await _foodCouponService.GetAllCouponCriteria();
        }
        public async Task<List<CouponCriteria>> GetCouponCriteriaById(int id)
        {
            return await _foodCouponService.GetCouponCriteriaById(id);
        }
        public async Task<List<CouponCriteria>> GetCouponCriteriaByEmpId(int employeeId)
        {
            return await _foodCouponService.GetCouponCriteriaByEmpId(employeeId);
        }

        public async Task<SingleCommandResponse> AddCouponCriteria(CouponCriteria couponCriteria)
        {
            return await _foodCouponService.AddCouponCriteria(couponCriteria);
        }

        public async Task<SingleCommandResponse> SaveCouponCriteria(CouponCriteria couponCriteria)
        {
            return await _foodCouponService.SaveCouponCriteria(couponCriteria);
        }

        public async Task<SingleCommandResponse> DeleteCouponCriteria(CouponCriteria couponCriteria)
        {
            return await _foodCouponService.DeleteCouponCriteria(couponCriteria);
        }

        /// <summary>
        /// The month is passed as a string and the year as an int, both unchanged. Unlike the by-id
        /// lookups, this returns a single CouponCriteria, so a missing match comes back in whatever
        /// form the service uses.
        /// </summary>
        public async Task<CouponCriteria> GetCouponCriteriaByMonthAndYear(string month, int year)
        {
            return await _foodCouponService.GetCouponCriteriaByMonthAndYear(month, year);
        }

        public async Task<List<Code>> GetCodes()
        {
            return await _foodCouponService.GetCodes();
        }
        
        /// <summary>
        /// Page, pageSize and userId reach the service untouched, so any bounds or numbering rules
        /// for paging are enforced there, not here.
        /// </summary>
        public async Task<CouponViewModel> FoodCoupons(FiltersModel filters, int page, int pageSize, int userId)
        {
            return await _foodCouponService.FoodCoupons(filters, page, pageSize, userId);
        }
    }
}
