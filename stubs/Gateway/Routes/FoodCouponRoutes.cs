// The stand-in of the users gateway server (the real one is not in this code base): the
// FoodCoupon controller's reads.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Portal.Gateways.Users.Core.Models;

namespace Gateway.Routes
{
    /// <summary>
    /// FoodCoupon/*: an employee's coupons and this month's criteria.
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
        }
    }
}
