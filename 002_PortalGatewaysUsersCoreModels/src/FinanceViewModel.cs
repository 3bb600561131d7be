/*
 * Page model for declarations that holds codes, declarations with their media, employees, two
 * enable flags, a year list and filters; InvestmentData is a separate year-and-note pair.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Finance.Core.Models;
using Portal.Shared.Core.Models;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class FinanceViewModel 
    {
        public List<Code> Codes { get; set; }
        public List<Declaration> Declarations { get; set; }
        public List<DeclarationMedia> DeclarationMedias { get; set; }
        public List<BaseEmployee> BaseEmployee { get; set; }
        public bool ActualEnable { get; set; }
        public bool ValuesEnable { get; set; }
        /// <summary>
        /// Years are plain ints here, unlike the nullable Year in FiltersModel.
        /// </summary>
        public List<int> YearList { get; set; }
        public FiltersModel FiltersModel { get; set; }
    }
    public class InvestmentData
    {
        public int Year { get; set; }
        public string Note { get; set; }
    }
}
