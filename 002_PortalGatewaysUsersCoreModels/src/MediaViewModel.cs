/*
 * Holds an employee media list with a class name and a URL; EmployData and ReviewData are
 * standalone pairs of text, or of a year, with a note.
 */
using System.Collections.Generic;
using System.Web;
using Portal.Microservices.Employees.Core.Models;

namespace Portal.Gateways.Users.Core.Models
{
    public class MediaViewModel
    {
        public List<EmployeesMedia> EmployeesMedia { get; set; }
        public string MediaClass { get; set; }
        public string Url { get; set; }
    }

    public class EmployData
    {
        public string Data { get; set; }
        public string Value { get; set; }
    }
    public class ReviewData
    {
        public int Year { get; set; }
        public string Note { get; set; }
    }
}
