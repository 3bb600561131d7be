/*
 * Page model for evaluations that holds paged details, employees, codes and filters, plus flags
 * and an employee id.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Evaluation.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Domain.PagedList;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class EvaluationViewModel
    {
        public PagedList<EvaluationDetails> EvalDetails { get; set; }
        public List<BaseEmployee> Employees { get; set; }
        public List<Code> Codes { get; set; }
        public FiltersModel FiltersModel { get; set; }
        /// <summary>
        /// This class does not derive from BaseViewModel, so it declares its own team flag.
        /// </summary>
        public bool isTeam { get; set; }
        public int EmployeeId { get; set; }
        public bool isRevisionExist { get; set; }
    }
}
