/*
 * Holds list filter values and turns them into a URL query string through ToString. Each set value
 * becomes name=value, joined by '&'. The EncodeProperty overload is chosen by argument type. All
 * the overloads take and return the same StringBuilder, so the calls chain in a fixed order, with
 * Sort always added last.
 */
using Portal.Shared.Core.Interfaces;
using System;
using System.Linq;
using System.Text;
using System.Web;

namespace Portal.Gateways.Users.Core.Models
{
    public class FiltersModel : IFilter
    {
        public int? Year { get; set; }

        public int? Month { get; set; }

        public int? EmployeeId { get; set; }

        public Guid? Status { get; set; }

        public Guid? Project { get; set; }

        public string Sort { get; set; }
        public bool? SelfReview { get; set; }
        public Guid? AppraiserReview { get; set; }
        public Guid? ReviewStatus { get; set; }
        public string Query { get; set; }

        public bool Search { get; set; }

        public bool IsTeam { get; set; }
        public override string ToString()
        {
            // Example: with Month=3, Query "a b" and everything else unset, the result is
            // Query=a%20b&Month=3&Search=False&IsTeam=False&Sort=.
            var response = new StringBuilder();
            response = EncodeProperty(Query, "Query", response);
            response = EncodeProperty(Year, "Year", response);
            response = EncodeProperty(Month, "Month", response);
            response = EncodeProperty(EmployeeId, "EmployeeId", response);
            // Guid? and bool? pass through ToString, which gives an empty string when null, so the
            // string overload drops them.
            response = EncodeProperty(Status.ToString(), "Status", response);
            response = EncodeProperty(Project.ToString(), "Project", response);
            response = EncodeProperty(SelfReview.ToString(), "SelfReview", response);
            response = EncodeProperty(AppraiserReview.ToString(), "AppraiserReview", response);
            response = EncodeProperty(ReviewStatus.ToString(), "ReviewStatus", response);
            // Search and IsTeam are plain bools, so they always appear, as True or False.
            response = EncodeProperty(Search.ToString(), "Search", response);
            response = EncodeProperty(IsTeam.ToString(), "IsTeam", response);

            if (response.Length > 0) response.Append("&");
            // Sort is added even when null or empty, which leaves a trailing 'Sort='.
            response.Append("Sort=" + Sort);
            return response.ToString();
        }

        private static StringBuilder EncodeProperty(int? property, string propertyName, StringBuilder response)
        {
            // Both null and zero are skipped, so Month=0 or EmployeeId=0 never reaches the query
            // string.
            if (property.HasValue && property != 0)
            {
                if (response.Length > 0) response.Append("&");
                response.Append($"{propertyName}={property.Value}");
            }
            return response;
        }

        /// <summary>
        /// Values are URL-encoded, so a Query containing '&amp;' or '=' stays a single parameter.
        /// </summary>
        private static StringBuilder EncodeProperty(string property, string propertyName, StringBuilder response)
        {
            // A null or empty value adds no separator and no pair.
            if (string.IsNullOrEmpty(property)) return response;
            if (response.Length > 0) response.Append("&");
            response.Append($"{propertyName}={Uri.EscapeDataString(property)}");
            return response;
        }

        private static StringBuilder EncodeProperty(decimal? property, string propertyName, StringBuilder response)
        {
            // Unlike the int? overload, zero is kept here and only null is skipped.
            if (!property.HasValue) return response;
            if (response.Length > 0) response.Append("&");
            response.Append($"{propertyName}={property}");
            return response;
        }
    }
}
