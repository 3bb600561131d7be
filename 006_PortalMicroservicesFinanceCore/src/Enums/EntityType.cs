/*
 * Entity kinds numbered from 1, so Attribute is 2 and PaySlip is 8.
 */
namespace Portal.Microservices.Finance.Core.Enums
{
    public enum EntityType
    {
        Code = 1,
        Attribute,
        Address,
        Phone,
        Email,
        BaseEmployee,
        Declaration,
        PaySlip
       
    }
}
