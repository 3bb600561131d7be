/*
 * Three-state setting: a customization is absent, optional or required.
 */
using System.ComponentModel.DataAnnotations;
namespace Portal.Microservices.Employees.Core.Enums
{
    public enum CustomizationOption
    {
        None,
        Optional,
        Required
    }

}
