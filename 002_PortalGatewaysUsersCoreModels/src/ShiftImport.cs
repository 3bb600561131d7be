/*
 * One shift row with an employee id, shift type text, date and project code text.
 */
using System;
using System.Web;

namespace Portal.Gateways.Users.Core.Models
{
    public class ShiftImport
    {
        public int EmployeeId { get; set; }
        public string ShiftType { get; set; }

        public DateTime Date { get; set; }
        public string ProjectCode { get; set; }
    }
}
