// The stand-in of the users gateway server (the real one is not in this code base): the
// FoodCoupon controller's reads and the application.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Shared.Core.Responses;

namespace Gateway.Routes
{
    /// <summary>
    /// FoodCoupon/*: an employee's coupons, a month's criteria and applying for coupons.
    /// </summary>
    public static class FoodCouponRoutes
    {
        public static void Map(IEndpointRouteBuilder routes, Store store)
        {
            // ?page&pageSize&userId ⟨FiltersModel⟩: the user's coupons, latest month first
            // (Year/Month/Status filter the effective month and approval status).
            routes.MapPost("FoodCoupon/FoodCoupons", async (HttpRequest request) =>
            {
                var filter = await request.Body<FiltersModel>() ?? new FiltersModel();
                var userId = request.Int("userId");
                return store.Reply(() =>
                {
                    var now = DateTime.Now;
                    var month = Store.MonthName(now.Month);
                    var coupons = store.Coupons.Where(c => c.EmployeeId == userId).ToList();
                    return new CouponViewModel
                    {
                        coupon = Store.Page(Store.Filter(coupons, filter, c => new DateTime(c.EffectiveYear, Math.Max(Store.MonthNumber(c.EffectiveMonth), 1), 1), c => c.ApprovalStatus)
                            .OrderByDescending(c => c.EffectiveYear).ThenByDescending(c => Store.MonthNumber(c.EffectiveMonth)), request.Int("page", 1), request.Int("pageSize")),
                        codes = store.CodesOf("CouponStatus", "FinanceStatus"),
                        couponCriteria = store.CouponCriteria.FirstOrDefault(c => c.EffectiveYear == now.Year && Store.MonthNumber(c.EffectiveMonth) == now.Month),
                        baseEmployee = store.Employee(userId),
                        FiltersModel = filter,
                        month = month,
                        isApplied = coupons.Any(c => c.EffectiveYear == now.Year && Store.MonthNumber(c.EffectiveMonth) == now.Month)
                    };
                });
            });

            routes.MapGet("FoodCoupon/GetCouponByEmpId/{employeeId:int}", (int employeeId) => store.Reply(() =>
                store.Coupons.Where(c => c.EmployeeId == employeeId).ToList()));

            // ?month: the criteria of that month (its English name) of the year, or null.
            routes.MapGet("FoodCoupon/GetCouponCriteriaByMonthAndYear/{year:int}", (int year, HttpRequest request) => store.Reply(() =>
                Criteria(store, request.Text("month"), year)));

            // ⟨Coupon⟩: files the request while its month's window is open, for 1 to the maximum
            // allowed coupons and once per employee and month; refused (success false) otherwise.
            routes.MapPost("FoodCoupon/AddCoupon", async (HttpRequest request) =>
            {
                var coupon = await request.Body<Coupon>();
                return store.Reply(() =>
                {
                    var criteria = Criteria(store, coupon.EffectiveMonth, coupon.EffectiveYear);
                    if (criteria == null || DateTime.Now < criteria.CouponOpenDate || DateTime.Now > criteria.CouponCloseDate
                        || coupon.RequestedNo < 1 || coupon.RequestedNo > criteria.MaximumAllowed
                        || store.Coupons.Any(c => c.EmployeeId == coupon.EmployeeId && c.EffectiveYear == coupon.EffectiveYear
                            && Store.MonthNumber(c.EffectiveMonth) == Store.MonthNumber(coupon.EffectiveMonth)))
                        return new SingleCommandResponse(false, 0);
                    coupon.CouponId = Store.NextId(store.Coupons, c => c.CouponId);
                    store.Coupons.Add(coupon);
                    return new SingleCommandResponse(true, coupon.CouponId);
                });
            });
        }

        private static CouponCriteria Criteria(Store store, string month, int year)
        {
            return store.CouponCriteria.FirstOrDefault(c => c.EffectiveYear == year && Store.MonthNumber(c.EffectiveMonth) == Store.MonthNumber(month));
        }
    }
}
