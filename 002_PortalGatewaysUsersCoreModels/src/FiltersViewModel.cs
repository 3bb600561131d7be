/*
 * Bundles one employee, a code list, a page name and a FiltersModel into a single object.
 */
using System.Collections.Generic;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Models;

namespace Portal.Gateways.Users.Core.Models
{
    public class FiltersViewModel
    {
        public BaseEmployee BaseEmployee { get; set; }
        public List<Code> Code { get; set; }
        public string PageName { get; set; }
        public FiltersModel Filters { get; set; }
    }
}
