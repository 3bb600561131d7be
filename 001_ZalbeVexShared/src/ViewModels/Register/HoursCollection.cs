/*
 * One day's timesheet hours: numeric and text forms, timesheet id, date and the entered hours.
 */
using System;

namespace ZalbeVex.Shared.ViewModels.Register
{
    public class HoursCollection
    {
       public decimal Hours { get; set; }
       public string HoursString { get; set; }
       public int TimesheetId { get; set; }
       public DateTime Date { get; set; }
       public decimal EnteredHours { get; set; }
    }
}
