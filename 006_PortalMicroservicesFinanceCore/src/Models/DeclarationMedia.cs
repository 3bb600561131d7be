/*
 * Extends Media<int> with the ids of its declaration and employee.
 */
using Portal.Shared.Core.Models;
namespace Portal.Microservices.Finance.Core.Models
{
    public class DeclarationMedia : Media<int>
    {
        public int DeclarationId { get; set; }
        public int EmployeeId { get; set; }
    }
}
