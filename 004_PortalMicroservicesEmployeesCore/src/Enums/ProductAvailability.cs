/*
 * Stock states for a product, numbered 0 to 3, each with a Display name that has spaces for use as
 * a readable label.
 */
using System.ComponentModel.DataAnnotations;

namespace Portal.Microservices.Employees.Core.Enums
{
    public enum ProductAvailability
    {
        [Display(Name = "In Stock")]
        InStock,
        [Display(Name = "Limited Availability")]
        LimitedAvailability,
        [Display(Name = "Out of Stock")]
        OutOfStock,
        [Display(Name = "Unavailable")]
        Unavailable
    }

}
