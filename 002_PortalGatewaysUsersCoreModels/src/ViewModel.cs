/*
 * Groups an employee, an employee list, codes, coupons and coupon criteria. Every member is
 * virtual, so a subclass may override it.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Shared.Core.Models;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class ViewModel
    {
         public virtual  BaseEmployee baseEmployee { get; set; }
         public virtual  List<BaseEmployee> employees { get; set; }
         public virtual  List<Code> code { get; set; }
         public  virtual List<Coupon> coupon { get; set; }

         public virtual List<CouponCriteria> couponCriteria { get; set; }

       
    }
}
