/*
 * Defines a coupon record as an interface plus a BaseEntity subclass that implements it. The class
 * holds a requested count, an effective month as text and year as a number, approval and finance
 * statuses as Guids, a type Code and an employee id, and maps the inherited entity id onto
 * CouponId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Portal.Shared.Core.Models;

namespace Portal.Microservices.FoodCoupon.Core.Models{
    public interface ICoupon{
        int CouponId { get; set; }
        int RequestedNo { get; set; }
        string EffectiveMonth { get; set; }
        Guid ApprovalStatus { get; set; }
        int EffectiveYear { get; set; }
        Guid FinanceStatus { get; set; }
        Code TypeCode { get; set; }
        int EmployeeId { get; set; }
    }

    public class Coupon:BaseEntity, ICoupon
    {
        #region "Properties"
        public int CouponId { get; set; }
        public int RequestedNo { get; set; }
        public string EffectiveMonth { get; set; }
        public Guid ApprovalStatus { get; set; }
        public int EffectiveYear { get; set; }
        public Guid FinanceStatus { get; set; }
        public virtual Portal.Shared.Core.Models.Code TypeCode { get; set; }
        public int EmployeeId { get; set; }
        
        /// <summary>
        /// The base entity id is the coupon's own key, as CouponCriteria's is.
        /// </summary>
        protected override int _EntityId { 
            // Both accessors go through CouponId, so setting the entity id to 5 makes CouponId
            // read 5, and the reverse.
            get=> CouponId; 
            set=> CouponId=value;
        }
        #endregion

    }
}
