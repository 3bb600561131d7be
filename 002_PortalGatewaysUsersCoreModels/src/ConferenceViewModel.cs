/*
 * Page model that groups conference bookings with the filters, codes and employee list the booking
 * view needs.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class ConferenceViewModel
    {
        public FiltersModel FiltersModel { get; set; }
        public List<Code> Codes { get; set; }
        public List<ConferenceBooking> Bookings { get; set; }
        public List<BaseEmployee> BaseEmployees { get; set; }
    }
}
