/*
 * Defines the criteria for a coupon period as an interface plus a BaseEntity subclass that
 * implements it. Besides the effective month and year, it holds two date pairs (start and end,
 * open and close), a MaximumAllowed count, a type Code and an employee id, and maps the inherited
 * entity id onto CouponCriteriaId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Portal.Shared.Core.Models;

namespace Portal.Microservices.FoodCoupon.Core.Models{
    public interface ICouponCriteria{
        int CouponCriteriaId { get; set; }
        string EffectiveMonth { get; set; }
        int EffectiveYear { get; set; }
        DateTime CouponStartDate { get; set; }
        DateTime CouponEndDate { get; set; }
        int MaximumAllowed { get; set; }
        DateTime CouponOpenDate { get; set; }
        DateTime CouponCloseDate { get; set; }
        Code TypeCode { get; set; }
        int EmployeeId { get; set; }
    }

    public class CouponCriteria: BaseEntity, ICouponCriteria
    {
        #region "Properties"
          public int CouponCriteriaId { get; set; }
          public string EffectiveMonth { get; set; }
          public int EffectiveYear { get; set; }
          public DateTime CouponStartDate { get; set; }
          public DateTime CouponEndDate { get; set; }
          /// <summary>
          /// A plain int with no range check, so zero or negative values are stored as given.
          /// </summary>
          public int MaximumAllowed { get; set; }
          public DateTime CouponOpenDate { get; set; }
          public DateTime CouponCloseDate { get; set; }
          public virtual Portal . Shared . Core . Models . Code TypeCode { get; set; }
          public int EmployeeId { get; set; }
        
        /// <summary>
        /// Both accessors use CouponCriteriaId, so assigning 7 through either property reads back 7
        /// from both.
        /// </summary>
        protected override int _EntityId { 
            get=> CouponCriteriaId; 
            set=> CouponCriteriaId=value;
        }
        #endregion
    }
}
