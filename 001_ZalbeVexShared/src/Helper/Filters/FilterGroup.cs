using Portal.Gateways.Users.Core.Models;
using Portal.Shared.Core.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using ZalbeVex.Shared.Managers;

namespace ZalbeVex.Shared.Helper.Filters
{
    /// <summary>
    /// One picker of the filter popup: the choices for one FiltersModel field. All holds the
    /// groups built by the last BuildFilterGroup call.
    /// </summary>
    public class FilterGroup
    {
        private const string YearTitle = "Year";
        private const string MonthTitle = "Month";
        private const string StatusTitle = "Status";
        private const string ProjectTitle = "Project";
        private const string ProjectCategory = "Project Assignation";
        private const int YearsShown = 5;

        // Pages whose rows carry a project code.
        private static readonly string[] ProjectPages = { "Shift", "ShiftSwap", "TimeSheet", "TimeSheetApproval" };

        public FilterGroup(string title)
        {
            Title = title;
            FilterItem = new ObservableCollection<Filter>();
        }

        public string Title { get; set; }

        /// <summary>
        /// Placeholder the picker shows until a choice is made.
        /// </summary>
        public string Parent
        {
            get { return "Select " + Title; }
        }

        public ObservableCollection<Filter> FilterItem { get; set; }

        public static ObservableCollection<FilterGroup> All { get; private set; } = new ObservableCollection<FilterGroup>();

        /// <summary>
        /// Every page gets Year (this year and the four before), Month and Status (coupon status
        /// on FoodCoupons, approval status elsewhere); pages listing shifts or timesheets also
        /// get Project. Status and project choices come from the codes.
        /// </summary>
        public static async Task BuildFilterGroup(string pageType)
        {
            var groups = new ObservableCollection<FilterGroup>();
            var years = new FilterGroup(YearTitle);
            var thisYear = DateTime.Now.Year;
            for (var year = thisYear; year > thisYear - YearsShown; year--)
            {
                years.FilterItem.Add(new Filter { Parent = YearTitle, Name = year.ToString(), Number = year });
            }
            groups.Add(years);

            var months = new FilterGroup(MonthTitle);
            for (var month = 1; month <= 12; month++)
            {
                var name = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);
                months.FilterItem.Add(new Filter { Parent = MonthTitle, Name = name, Number = month });
            }
            groups.Add(months);

            var statusCategory = pageType == "FoodCoupons" ? "CouponStatus" : "ApprovalStatus";
            var withProject = ProjectPages.Contains(pageType);
            var categories = new List<string> { statusCategory };
            if (withProject)
                categories.Add(ProjectCategory);
            var codes = await ServiceLocator.Resolve<ICodesManager>().GetByCategories(categories, useCacheIfAvailable: true) ?? new List<Code>();

            groups.Add(CodeGroup(StatusTitle, codes.Where(c => c.Category == statusCategory), c => c.Title));
            if (withProject)
                groups.Add(CodeGroup(ProjectTitle, codes.Where(c => c.Category == ProjectCategory), c => c.Title + " - " + c.Data));
            All = groups;
        }

        /// <summary>
        /// Sets the field named by the choice's group and returns the same model (a new one when
        /// current is null).
        /// </summary>
        public static FiltersModel BuildFilterModel(Filter selected, FiltersModel current)
        {
            var model = current ?? new FiltersModel();
            switch (selected.Parent)
            {
                case YearTitle:
                    model.Year = selected.Number;
                    break;
                case MonthTitle:
                    model.Month = selected.Number;
                    break;
                case StatusTitle:
                    model.Status = selected.CodeId;
                    break;
                case ProjectTitle:
                    model.Project = selected.CodeId;
                    break;
            }
            return model;
        }

        private static FilterGroup CodeGroup(string title, IEnumerable<Code> codes, Func<Code, string> name)
        {
            var group = new FilterGroup(title);
            foreach (var code in codes.OrderBy(c => c.Order).ThenBy(c => c.Title))
            {
                group.FilterItem.Add(new Filter { Parent = title, Name = name(code), CodeId = code.CodeId });
            }
            return group;
        }
    }

    /// <summary>
    /// One choice of a filter picker: its text, its group's title, and the value it sets
    /// (a number for Year and Month, a code id for Status and Project).
    /// </summary>
    public class Filter
    {
        public string Name { get; set; }

        public string Parent { get; set; }

        public int? Number { get; set; }

        public Guid? CodeId { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
