/*
 * Describes a service for display. Its Updated property turns BuildInfo's last-write time into a
 * relative age such as "5 minutes ago", or into a short date once the age reaches a week.
 */
using System;

namespace Portal.Shared.Web.Models
{
    public class ServiceInfo
    {
        public ServiceInfo()
        {
        }

        public ServiceInfo(BuildInfo buildInfo)
        {
            BuildInfo = buildInfo;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
        public string Status { get; set; }
        public BuildInfo BuildInfo { get; set; }

        /// <summary>
        /// Updated is recomputed on every read against the current clock. BuildInfo must be
        /// non-null, because it is dereferenced outside GetUpdatedMessage's try block.
        /// </summary>
        public string Updated => GetUpdatedMessage(BuildInfo.ApplicationUpdated);

        private string GetUpdatedMessage(DateTime date)
        {
            try
            {
                string updated;
                // The first threshold that holds picks the unit. For example, an age of 90 minutes
                // fails the minute test (90 ≥ 60), becomes 1.5 hours, and rounds to "2 hours ago".
                var age = DateTime.Now.Subtract(date);
                if (age.TotalSeconds < 60)
                {
                    updated = getTimeString("second", age.TotalSeconds);
                }
                else if (age.TotalMinutes < 60)
                {
                    updated = getTimeString("minute", age.TotalMinutes);
                }
                else if (age.TotalHours < 24)
                {
                    updated = getTimeString("hour", age.TotalHours);
                }
                else if (age.TotalDays < 7)
                {
                    updated = getTimeString("day", age.TotalDays);
                }
                else
                {
                    updated = $"on {date:d}";
                }

                return updated;
            }
            catch (Exception)
            {
                return "N/A";
            }
        }

        private string getTimeString(string unit, double value)
        {
            // Math.Round rounds halves to the even neighbour, and only rounded values above 1 get
            // a plural "s". So 59.6 seconds gives "60 seconds ago", and 1.4 minutes gives "1
            // minute ago".
            var update = Math.Round(value);
            if (update > 1)
            {
                return $"{update} {unit}s ago";
            }

            return $"{update} {unit} ago";
        }
    }
}
