/*
 * Entity kinds numbered from 1, so the default value 0 names no member.
 */
using System.ComponentModel.DataAnnotations;

namespace Portal.Microservices.Employees.Core.Enums
{
    public enum EntityType
    {
        Code = 1,
        Attribute,
        Address,
        Phone,
        Email,
        BaseEmployee
    }

}
