/*
 * Pairs a plain list of salary revisions with a FiltersModel.
 */
using Portal.Microservices.Finance.Core.Models;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class SalaryRevisionViewModel
    {
        public List<SalaryRevisions> SalaryRevisions { get; set; }
        public FiltersModel FiltersModel { get; set; }
    }
}
