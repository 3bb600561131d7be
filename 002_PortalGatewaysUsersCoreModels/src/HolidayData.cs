/*
 * One calendar day with a value, a type and a half-day flag.
 */
using System;

namespace Portal.Gateways.Users.Core.Models
{
    public class HolidayData
    {
        public DateTime Date { get; set; }
        public string Value { get; set; }
        public string Type  { get; set; }
        public bool isHalfday { get; set; }
    }
}
