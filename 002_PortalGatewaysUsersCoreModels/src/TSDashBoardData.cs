/*
 * Groups one TimeSheetExtension summary with timesheets, codes, an employee and leaves; unlike
 * TimeSheetViewModel, nothing here is paged.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Domain.PagedList;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class TSDashBoardData
    {
        public TimeSheetExtension TimeSheetExtension { get; set; }
        public List<TimeSheets> TimeSheets { get; set; }
        public List<Code> Codes { get; set; }
        public BaseEmployee BaseEmployee { get; set; }
        public List<Leaves> Leaves { get; set; }
    }
}
