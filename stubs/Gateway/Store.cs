// The stand-in of the users gateway server (the real one is not in this code base): its
// in-memory store of the project's own model classes, loaded from the seed file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Accounts.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Finance.Core.Models;
using Portal.Microservices.FoodCoupon.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using Portal.Shared.Domain.PagedList;

namespace Gateway
{
    /// <summary>
    /// The gateway's data. Every read and change goes through Reply, which holds Lock.
    /// </summary>
    public class Store
    {
        public List<Code> Codes { get; set; } = new List<Code>();
        public List<UserAccount> Users { get; set; } = new List<UserAccount>();
        public List<Projects> Projects { get; set; } = new List<Projects>();
        public List<BaseEmployee> Employees { get; set; } = new List<BaseEmployee>();
        public List<Holiday> Holidays { get; set; } = new List<Holiday>();
        public List<Attendance> Attendances { get; set; } = new List<Attendance>();
        public List<Shift> Shifts { get; set; } = new List<Shift>();
        public List<ShiftSwap> ShiftSwaps { get; set; } = new List<ShiftSwap>();
        public List<Leaves> Leaves { get; set; } = new List<Leaves>();
        public List<CompOff> CompOffs { get; set; } = new List<CompOff>();
        public List<DashBoard> DashBoards { get; set; } = new List<DashBoard>();
        public List<EarnedLeave> EarnedLeaves { get; set; } = new List<EarnedLeave>();
        public List<Adjustment> Adjustments { get; set; } = new List<Adjustment>();
        public List<CarryForward> CarryForwards { get; set; } = new List<CarryForward>();
        public List<TimeSheets> TimeSheets { get; set; } = new List<TimeSheets>();
        public List<Coupon> Coupons { get; set; } = new List<Coupon>();
        public List<CouponCriteria> CouponCriteria { get; set; } = new List<CouponCriteria>();
        public List<Declaration> Declarations { get; set; } = new List<Declaration>();
        /// <summary>
        /// Mail triggers the app asked for: recorded, not sent.
        /// </summary>
        public List<MailTrigger> Mails { get; } = new List<MailTrigger>();
        [JsonIgnore]
        public object Lock { get; } = new object();

        /// <summary>
        /// Computes the answer under the lock and sends it as Json.NET JSON.
        /// </summary>
        public IResult Reply(Func<object> answer)
        {
            lock (Lock)
            {
                return Results.Content(JsonConvert.SerializeObject(answer()), "application/json");
            }
        }

        /// <summary>
        /// Records a mail trigger (call under the lock, e.g. inside Reply).
        /// </summary>
        public void RecordMail(HttpRequest request, string body)
        {
            Mails.Add(new MailTrigger { Route = request.Path + request.QueryString, Body = body, Recorded = DateTime.Now });
        }

        /// <summary>
        /// Media stored by their path under the users prefix (the seed's, "media/{MediaId}") get
        /// its absolute URL at the base address the request came to.
        /// </summary>
        public void Locate(HttpRequest request)
        {
            lock (Lock)
                foreach (var media in Employees.SelectMany(e => e.EmployeesMedia).Where(m => !Uri.IsWellFormedUriString(m.Url, UriKind.Absolute)))
                    media.Url = UriHelper.BuildAbsolute(request.Scheme, request.Host, request.PathBase, Server.Prefix + "/" + media.Url);
        }

        /// <summary>
        /// One more than the highest id of the rows.
        /// </summary>
        public static int NextId<T>(IEnumerable<T> rows, Func<T, int> id)
        {
            return rows.Select(id).DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>
        /// The active codes of the given categories (all when none given), by category then order.
        /// </summary>
        public List<Code> CodesOf(params string[] categories)
        {
            return Codes.Where(c => c.Active && (categories.Length == 0 || categories.Contains(c.Category)))
                .OrderBy(c => c.Category).ThenBy(c => c.Order).ToList();
        }

        public Guid CodeId(string category, string title)
        {
            return Codes.Where(c => c.Category == category && c.Title == title).Select(c => c.CodeId).FirstOrDefault();
        }

        public string CodeTitle(Guid codeId)
        {
            return Codes.Where(c => c.CodeId == codeId).Select(c => c.Title).FirstOrDefault();
        }

        /// <summary>
        /// The ApprovalStatus code of that title.
        /// </summary>
        public Guid Status(string title)
        {
            return CodeId("ApprovalStatus", title);
        }

        /// <summary>
        /// Pending, or an approved request whose cancellation is asked for: the manager acts next.
        /// </summary>
        public bool AwaitsApproval(Guid status)
        {
            return status == Status("Pending") || status == Status("CancelRequested");
        }

        public BaseEmployee Employee(int employeeId)
        {
            return Employees.FirstOrDefault(e => e.EmployeeId == employeeId);
        }

        /// <summary>
        /// The active employees reporting to the manager, the manager left out.
        /// </summary>
        public List<BaseEmployee> ReporteesOf(int managerId)
        {
            return Employees.Where(e => e.EmployeeId != managerId && e.EmployeesOrganization != null
                && e.EmployeesOrganization.Active && e.EmployeesOrganization.ReportingManager == managerId).ToList();
        }

        public static string FullName(BaseEmployee employee)
        {
            return employee == null ? null : employee.FirstName + " " + employee.LastName;
        }

        /// <summary>
        /// The holidays of a location (a Country title). holidayType narrows to one HolidayData.Type
        /// unless empty or the location itself (the app sends the location as both).
        /// </summary>
        public List<HolidayData> HolidaysAt(string location, string holidayType = null)
        {
            return Holidays.Where(h => string.Equals(h.Location, location, StringComparison.OrdinalIgnoreCase)
                    && (string.IsNullOrEmpty(holidayType) || holidayType == location || h.Type == holidayType))
                .OrderBy(h => h.Date)
                .Select(h => new HolidayData { Date = h.Date, Value = h.Value, Type = h.Type, isHalfday = h.isHalfday })
                .ToList();
        }

        /// <summary>
        /// Rows of the filter's Year, Month, Status and Project (and EmployeeId when an employee
        /// selector is given); unset or zero filter values do not narrow.
        /// </summary>
        public static IEnumerable<T> Filter<T>(IEnumerable<T> rows, FiltersModel filter, Func<T, DateTime> date, Func<T, Guid> status,
            Func<T, Guid> project = null, Func<T, int> employee = null)
        {
            if (filter == null)
                return rows;
            return rows.Where(r => (!(filter.Year > 0) || date(r).Year == filter.Year)
                && (!(filter.Month > 0) || date(r).Month == filter.Month)
                && (filter.Status.GetValueOrDefault() == Guid.Empty || status(r) == filter.Status)
                && (project == null || filter.Project.GetValueOrDefault() == Guid.Empty || project(r) == filter.Project)
                && (employee == null || !(filter.EmployeeId > 0) || employee(r) == filter.EmployeeId));
        }

        /// <summary>
        /// Page number page (from 1) of pageSize rows (10 when not given).
        /// </summary>
        public static PagedList<T> Page<T>(IEnumerable<T> rows, int page, int pageSize)
        {
            return new PagedList<T>(rows, Math.Max(page, 1), pageSize > 0 ? pageSize : 10);
        }

        /// <summary>
        /// 1–12 for an English month name, 0 otherwise.
        /// </summary>
        public static int MonthNumber(string monthName)
        {
            return Array.FindIndex(CultureInfo.InvariantCulture.DateTimeFormat.MonthNames,
                m => string.Equals(m, (monthName ?? "").Trim(), StringComparison.OrdinalIgnoreCase)) + 1;
        }

        public static string MonthName(int month)
        {
            return CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month);
        }

        /// <summary>
        /// Reads the seed file. Its dates are moved by the whole months between its SeedMonth and
        /// the current month, so this month's rows always exist; the month/year fields that are
        /// not dates move with them. Assignations get their projects; missing child lists become
        /// empty.
        /// </summary>
        public static Store Load(string path)
        {
            var text = File.ReadAllText(path);
            var seedMonth = DateTime.ParseExact((string)JObject.Parse(text)["SeedMonth"], "yyyy-MM", CultureInfo.InvariantCulture);
            var now = DateTime.Now;
            var months = (now.Year - seedMonth.Year) * 12 + now.Month - seedMonth.Month;
            var store = JsonConvert.DeserializeObject<Store>(text, new JsonSerializerSettings { Converters = { new MonthShift(months) } });

            var years = seedMonth.AddMonths(months).Year - seedMonth.Year;
            store.DashBoards.ForEach(d => d.Year += years);
            store.Declarations.ForEach(d => d.Year += years);
            foreach (var coupon in store.Coupons)
            {
                var date = new DateTime(coupon.EffectiveYear, MonthNumber(coupon.EffectiveMonth), 1).AddMonths(months);
                coupon.EffectiveMonth = MonthName(date.Month);
                coupon.EffectiveYear = date.Year;
            }
            foreach (var criteria in store.CouponCriteria)
            {
                var date = new DateTime(criteria.EffectiveYear, MonthNumber(criteria.EffectiveMonth), 1).AddMonths(months);
                criteria.EffectiveMonth = MonthName(date.Month);
                criteria.EffectiveYear = date.Year;
            }
            foreach (var earned in store.EarnedLeaves)
            {
                var date = store.ShiftMonthCode(earned.Month, earned.Year, months);
                earned.Month = store.CodeId("Month", MonthName(date.Month));
                earned.Year = date.Year;
            }
            foreach (var adjustment in store.Adjustments)
            {
                var date = store.ShiftMonthCode(adjustment.Month, adjustment.Year, months);
                adjustment.Month = store.CodeId("Month", MonthName(date.Month));
                adjustment.Year = date.Year;
            }
            foreach (var carry in store.CarryForwards)
            {
                var date = store.ShiftMonthCode(carry.Month, carry.Year, months);
                carry.Month = store.CodeId("Month", MonthName(date.Month));
                carry.Year = date.Year;
            }

            foreach (var employee in store.Employees)
            {
                employee.EmployeesAddress = employee.EmployeesAddress ?? new List<EmployeesAddress>();
                employee.EmployeesAsset = employee.EmployeesAsset ?? new List<EmployeesAsset>();
                employee.EmployeesAttributes = employee.EmployeesAttributes ?? new List<EmployeesAttributes>();
                employee.EmployeesBank = employee.EmployeesBank ?? new List<EmployeesBank>();
                employee.EmployeesContact = employee.EmployeesContact ?? new List<EmployeesContact>();
                employee.EmployeesEducation = employee.EmployeesEducation ?? new List<EmployeesEducation>();
                employee.EmployeesExperience = employee.EmployeesExperience ?? new List<EmployeesExperience>();
                employee.EmployeesMedia = employee.EmployeesMedia ?? new List<EmployeesMedia>();
                employee.EmployeesNominee = employee.EmployeesNominee ?? new List<EmployeesNominee>();
                employee.EmployeesPassport = employee.EmployeesPassport ?? new List<EmployeesPassport>();
                employee.EmployeesPassport.ForEach(p => p.EmployeesVisa = p.EmployeesVisa ?? new List<EmployeesVisa>());
                employee.ProjectAssignation = employee.ProjectAssignation ?? new List<ProjectAssignation>();
                employee.ProjectAssignation.ForEach(a => a.Projects = store.Projects.FirstOrDefault(p => p.ProjectId == a.ProjectID));
            }
            return store;
        }

        /// <summary>
        /// The first day of the month named by a "Month" code in that year, moved by months.
        /// </summary>
        private DateTime ShiftMonthCode(Guid monthCode, int year, int months)
        {
            return new DateTime(year, MonthNumber(CodeTitle(monthCode)), 1).AddMonths(months);
        }

        /// <summary>
        /// Reads every DateTime of the seed moved by a number of months.
        /// </summary>
        private class MonthShift : JsonConverter
        {
            private readonly int _months;

            public MonthShift(int months)
            {
                _months = months;
            }

            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                    return null;
                var date = reader.Value is DateTime value ? value : DateTime.Parse((string)reader.Value, CultureInfo.InvariantCulture);
                var moved = date.AddMonths(_months);
                // A month's last day stays the last day (a closing date, say).
                if (date.Day == DateTime.DaysInMonth(date.Year, date.Month))
                    moved = moved.AddDays(DateTime.DaysInMonth(moved.Year, moved.Month) - moved.Day);
                return moved;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// A user with the password the stand-in checks at sign-in.
    /// </summary>
    public class UserAccount
    {
        public User User { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// A holiday of one location (a Country code's title).
    /// </summary>
    public class Holiday : HolidayData
    {
        public string Location { get; set; }
    }

    /// <summary>
    /// A mail the app asked the gateway to send: its route with query, and its body.
    /// </summary>
    public class MailTrigger
    {
        public string Route { get; set; }
        public string Body { get; set; }
        public DateTime Recorded { get; set; }
    }
}
