/*
 * Page model for attendance that holds a paged Attendance list with the codes, holiday entries,
 * filters and employee the view draws on.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Domain.PagedList;
using System.Collections.Generic;

namespace Portal.Gateways.Users.Core.Models
{
    public class AttendanceViewModel: BaseViewModel
    {
        /// <summary>
        /// Paged, while Codes and holiday are plain lists.
        /// </summary>
        public PagedList<Attendance> attendanceList { get; set; }
        public List<Code> Codes { get; set; }
        public List<HolidayData> holiday { get; set; }
        public FiltersModel FiltersModel { get; set; }
        public BaseEmployee Employee { get; set; }
    }
}
