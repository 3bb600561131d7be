/*
 * Gathers models from several services for one page: codes, pending-request counts, a shift,
 * leaves, attendance, employees, coupons, one evaluation and declarations.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Evaluation.Core.Models;
using Portal.Microservices.Finance.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class HomeViewModel
    {
        public List<Code> Codes { get; set; }
        public PendingRequestsModel PendingRequestsModel { get; set; }
        /// <summary>
        /// A single Shift here, where the other page models hold lists.
        /// </summary>
        public Shift Shift { get; set; }
        public List<Leaves> Leaves { get; set; }
        public List<Attendance> Attendance { get; set; }
        public List<BaseEmployee> BaseEmployees { get; set; }
        public List<Coupon> Coupons { get; set; }
        public EvaluationDetails EvaluationDetails { get; set; }
        public List<Declaration> Declaration { get; set; }
    }
}
