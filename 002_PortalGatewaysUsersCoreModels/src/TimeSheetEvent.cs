/*
 * One timesheet entry for a day, with the hours as a float and the total hours as text.
 */
using System;
using System.Web;

namespace Portal.Gateways.Users.Core.Models
{
    public class TimeSheetEvent
    {
        public int tsId { get; set; }
        public DateTime Date { get; set; }
        public float Hours { get; set; }
        public string TotalHours { get; set; }
        /// <summary>
        /// Status is text here, not a Guid like FiltersModel.Status.
        /// </summary>
        public string status { get; set; }
        public string Project { get; set; }
        public string Subject { get; set; }
        public string Remarks { get; set; }
    }
}
