/*
 * Xamarin.Forms value converters for page bindings. Many of them look up a Code by Guid in the
 * List<Code> that is the ItemsSource of the ListView passed as ConverterParameter. They then turn
 * that code's Title into a flag, a color name or text. Others format dates, employee names and
 * photos, numbers and month names. ZeroConverter is the only one that converts text back into a
 * value.
 */
using Portal.Microservices.Employees.Core.Models;
using Portal.Microservices.Register.Core.Models;
using Portal.Shared.Core.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace ZalbeVex.Shared.Helper
{
    /// <summary>
    /// True unless the status code's title is Cancelled or CancelRejected. An id missing from the
    /// list gives a null title and so true; no list gives false.
    /// </summary>
    internal class ApprovalActionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // The parameter must be a ListView whose ItemsSource is a List<Code>. Any other
            // collection type makes collection null, and a parameter that is not a ListView throws
            // NullReferenceException.
            List<Code> collection = (parameter as ListView).ItemsSource as List<Code>;
            string id = value.ToString();

            if (collection != null && id != null)
            {
                // The value's text must be a Guid, or this constructor throws FormatException.
                Guid inputGuid = new Guid(id);
                string ApprovalStatusTitle = collection.Where(c => c.CodeId == inputGuid).
                    Select(s => s.Title).FirstOrDefault();


                if (ApprovalStatusTitle == "Cancelled" || ApprovalStatusTitle == "CancelRejected")
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Null for an empty Guid or a missing code list, false once the status title is Approved, and
    /// true for every other title or for an id not in the list.
    /// </summary>
    internal class ApprovalCheckConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            List<Code> collection = (parameter as ListView).ItemsSource as List<Code>;
            string id = value.ToString();
            // Parsing runs before the empty check, so text that is not a Guid throws
            // FormatException even here.
            Guid inputGuid = new Guid(id);

            if (inputGuid == Guid.Empty)
            {
                return null;
            }
            if (collection != null && inputGuid != Guid.Empty)
            {
                string ApprovalStatusTitle = collection.Where(c => c.CodeId == inputGuid).
                    Select(s => s.Title).FirstOrDefault();

                if (ApprovalStatusTitle == "Approved")
                {
                    return false;
                }
                return true;

            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Color name as text for an approval status: Gray when Approved, SeaGreen otherwise, and null
    /// for an empty Guid or a missing code list.
    /// </summary>
    internal class ApprovalColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            List<Code> collection = (parameter as ListView).ItemsSource as List<Code>;
            string id = value.ToString();
            Guid inputGuid = new Guid(id);

            if (inputGuid == Guid.Empty)
            {
                return null;
            }
            if (collection != null && inputGuid != Guid.Empty)
            {
                string ApprovalStatusTitle = collection.Where(c => c.CodeId == inputGuid).
                    Select(s => s.Title).FirstOrDefault();

                if (ApprovalStatusTitle == "Approved")
                {
                    return "Gray";
                }
                return "SeaGreen";
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Worked time as OutTime minus InTime. The value must be an Attendance, or the property reads
    /// throw.
    /// </summary>
    internal class AttendanceHoursConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value == null)
            {
                return null;
            }

            Attendance attendance = value as Attendance;
            // Only the Hours and Minutes components are shown. 09:15 to 17:45 gives 8 h(s) 30
            // m(s); a 26-hour span shows 2 h(s) because its day part is dropped; OutTime before
            // InTime gives negative parts.
            TimeSpan att = attendance.OutTime.Subtract(attendance.InTime);
            return (att.Hours + " h(s) " + att.Minutes + " m(s)");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// True while a leave can be cancelled, meaning its status title is Approved or Pending. Any
    /// other title, an unknown id or a missing list gives false.
    /// </summary>
    internal class CancelLeaveConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            List<Code> collection = (parameter as ListView).ItemsSource as List<Code>;
            string id = value.ToString();

            if (collection != null && id != null)
            {
                Guid inputGuid = new Guid(id);
                string StatusTitle = collection.Where(c => c.CodeId == inputGuid).
                    Select(s => s.Title).FirstOrDefault();


                if (StatusTitle == "Approved" || StatusTitle == "Pending")
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Code title for a Guid, or null for an empty Guid, an id not in the list, or no list.
    /// </summary>
    internal class CodesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            List<Code> collection = (parameter as ListView).ItemsSource as List<Code>;
            string id = value.ToString();

            Guid inputGuid = new Guid(id);

            if (inputGuid == Guid.Empty)
            {
                return null;
            }

            if (collection != null && inputGuid != Guid.Empty)
            {
                return collection.Where(c => c.CodeId == inputGuid).
                    Select(s => s.Title).FirstOrDefault();
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Like CodesConverter but returns the code's Data. There is no empty-Guid check, so Guid.Empty
    /// is looked up like any other id.
    /// </summary>
    internal class CodesDataConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            List<Code> collection = (parameter as ListView).ItemsSource as List<Code>;
            string id = value.ToString();

            if (collection != null && id != null)
            {
                Guid inputGuid = new Guid(id);
                return collection.Where(c => c.CodeId == inputGuid).
                    Select(s => s.Data).FirstOrDefault();
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Turns an int into a bool: 0 gives true, and the parameter Inverse flips this so any nonzero
    /// value gives true. The value must be a boxed int, or the cast throws.
    /// </summary>
    internal class DataSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter as string == "Inverse")
            {
                return (int)value != 0;
            }
            return (int)value == 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Formats a date in the style named by the string parameter. An unknown or missing parameter
    /// falls back to dd-MMM-yy.
    /// </summary>
    internal class DateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime date = App.CurrentDateTime;
            string dateFormat = parameter as string;
            if (dateFormat != "CurrentYear")
            {
                // TryParse uses the current culture. On failure or a null value it sets date to
                // DateTime.MinValue, so bad input shows 01-Jan-01 rather than today. Only
                // CurrentYear keeps App.CurrentDateTime.
                DateTime.TryParse(value == null ? "" : value.ToString(), out date);
            }

            if (dateFormat == "Time")
            {
                return date.ToString("hh:mm tt");
            }
            else if (dateFormat == "Day")
            {
                // Returns the DayOfWeek value itself, not a string.
                return date.DayOfWeek;
            }
            else if (dateFormat == "Diff")
            {
                // The date minus App.CurrentDateTime: a date two days and three hours ahead gives
                // 2d 3h 0m 0s, and past dates give negative parts.
                TimeSpan tdiff = date.Subtract(App.CurrentDateTime);
                return (tdiff.Days + "d " + tdiff.Hours + "h " + tdiff.Minutes + "m " + tdiff.Seconds + "s");
            }
            else if (dateFormat == "Month")
            {
                return (date.ToString("MMMM") + " " + date.Year);
            }
            else if (dateFormat == "DateMonth")
            {
                return (date.ToString("dd-MMM"));
            }
            else if (dateFormat == "CurrentYear")
            {
                return App.CurrentDateTime.ToString("yyyy");
            }
            else if (dateFormat == "FullDay")
            {
                return (date.ToString("dddd, MMMM dd yyyy"));
            }
            else if (dateFormat == "DateTime")
            {
                return (date.ToString("dd-MMM-yy, hh:mm:ss tt"));

            }
            else if (dateFormat == "IsActive")
            {
                // Compares whole dates, so a date equal to today still counts as Active.
                return date.Date >= App.CurrentDateTime.Date ? "Active" : "InActive";

            }
            else
            {
                return date.ToString("dd-MMM-yy");
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Span from the date in a Label's Text, passed as the parameter, to the bound date, given as
    /// rough years and months.
    /// </summary>
    internal class DateDiffConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)

        {
            if (value == null || parameter == null)
            {
                return null;
            }
            DateTime date;
            DateTime ReferenceDate;
            var lbl = parameter as Label;
            DateTime.TryParse(value == null ? "" : value.ToString(), out date);
            // The parameter must be a Label; any other type makes lbl null, and reading Text then
            // throws. Unparseable text on either side becomes DateTime.MinValue.
            DateTime.TryParse(parameter == null ? "" : lbl.Text, out ReferenceDate);

            TimeSpan date_diff = (date - ReferenceDate);
            // Years count 365 days and months 31 days, with no leap years. 800 days gives 800/365
            // = 2 years and 70/31 = 2 months, so 2 yr(s) 2 mo(s).
            int year = (date_diff.Days / 365);
            int month = ((date_diff.Days % 365) / 31);
            return (year + " yr(s) " + month + " mo(s) ");

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Parameter Entry gives true when ExitDesignation is null or empty, and Exit gives true when
    /// it is set. A null value, or one that is not an EmployeesExperience, gives false.
    /// </summary>
    internal class DesignationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value == null)
            {
                return false;
            }
            EmployeesExperience employee = value as EmployeesExperience;
            // The parameter must be non-null, because ToString is called on it.
            string mode = parameter.ToString();

            if (employee != null)
            {
                if (mode == "Entry")
                {
                    if (employee.ExitDesignation == null || employee.ExitDesignation == "")
                    {
                        return true;
                    }
                }
                if (mode == "Exit")
                {
                    if (employee.ExitDesignation != null && employee.ExitDesignation != "")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// True while a leave can be edited, meaning its status title is Rejected or Pending; anything
    /// else gives false.
    /// </summary>
    internal class EditLeaveConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            List<Code> collection = (parameter as ListView).ItemsSource as List<Code>;
            string id = value.ToString();

            if (collection != null && id != null)
            {
                Guid inputGuid = new Guid(id);
                string StatusTitle = collection.Where(c => c.CodeId == inputGuid).
                    Select(s => s.Title).FirstOrDefault();


                if (StatusTitle == "Rejected" || StatusTitle == "Pending")
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Full name of the employee with the given id, from an
    /// ObservableCollection&lt;BaseEmployee&gt; ItemsSource. Id 0 or no match gives null.
    /// </summary>
    internal class EmployeeNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            ObservableCollection<BaseEmployee> collection = (parameter as ListView).ItemsSource as ObservableCollection<BaseEmployee>;
            // Unboxing cast, so the value must be a boxed int.
            var employeeId = (int)value;

            if (collection != null && employeeId != 0)
            {
                return collection.Where(c => c.EmployeeId == employeeId).
                    Select(s => (s.FirstName + " " + s.LastName)).FirstOrDefault();
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// The value as text, with empty text turned into null.
    /// </summary>
    internal class GuidConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value.ToString() == "")
            {
                return null;
            }
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Photo source for an employee: the Url of the first EmployeesMedia item typed with the
    /// ProfileImage code, or else a bundled image chosen by gender.
    /// </summary>
    internal class ImageConverter : IValueConverter
    {                                     
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            List<Code> collection = (parameter as ListView).ItemsSource as List<Code>;
            BaseEmployee employee = value as BaseEmployee;

            if (employee != null && collection != null)
            {
                // EmployeesMedia must be non-null, because Where is called on it below.
                List<EmployeesMedia> medias = employee.EmployeesMedia;


                // First code in category ProfileImage. With none, FirstOrDefault gives Guid.Empty,
                // which then matches only media typed with an empty Guid.
                Guid profileImageCodeId = collection.Where(c => c.Category == "ProfileImage").
                    Select(s => s.CodeId).FirstOrDefault();

                string photoUrl = employee != null ? (medias.Where(i => i.TypeCodeId == profileImageCodeId).
                    Select(s => s.Url).FirstOrDefault()) : "";

                if (photoUrl == "" || photoUrl == null)
                {
                    // Only a gender title of Male picks img_Male.jpg; any other title, or a gender
                    // not in the list, picks img_FeMale.jpg.
                    if (collection.Where(c => c.Category == "Gender" && c.CodeId == employee.Gender).
                            Select(s => s.Title).FirstOrDefault() == "Male")
                        photoUrl = "img_Male.jpg";
                    else
                        photoUrl = "img_FeMale.jpg";

                }
                return photoUrl;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// bool.Parse accepts True or False in any letter case. Null gives false, and any other text
    /// throws FormatException.
    /// </summary>
    internal class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }
            return !bool.Parse(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// First and last name joined by a space. The value must be a BaseEmployee.
    /// </summary>
    internal class NameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            BaseEmployee employee = value as BaseEmployee;

            return employee.FirstName + " " + employee.LastName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// False once the status title is Rejected, true otherwise, and null for an empty Guid or a
    /// missing list.
    /// </summary>
    internal class RejectionCheckConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            List<Code> collection = (parameter as ListView).ItemsSource as List<Code>;
            string id = value.ToString();
            Guid inputGuid = new Guid(id);

            if (inputGuid == Guid.Empty)
            {
                return null;
            }
            if (collection != null && inputGuid != Guid.Empty)
            {
                string ApprovalStatusTitle = collection.Where(c => c.CodeId == inputGuid).
                    Select(s => s.Title).FirstOrDefault();

                if (ApprovalStatusTitle == "Rejected")
                {
                    return false;
                }
                return true;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Gray when Rejected, Tomato otherwise, and null for an empty Guid or a missing list.
    /// </summary>
    internal class RejectionColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            List<Code> collection = (parameter as ListView).ItemsSource as List<Code>;
            string id = value.ToString();
            Guid inputGuid = new Guid(id);

            if (inputGuid == Guid.Empty)
            {
                return null;
            }
            if (collection != null && inputGuid != Guid.Empty)
            {
                string ApprovalStatusTitle = collection.Where(c => c.CodeId == inputGuid).
                    Select(s => s.Title).FirstOrDefault();

                if (ApprovalStatusTitle == "Rejected")
                {
                    return "Gray";
                }
                return "Tomato";
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// A timesheet's Submitted flag as text: "Submitted", or "Saved" for a draft not yet sent for
    /// approval.
    /// </summary>
    internal class SubmittedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // Unboxing cast, so the value must be a bool or InvalidCastException is thrown.
            return (bool)value ? "Submitted" : "Saved";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Picker index for a day's HoursCollection: the item whose Hours equal the day's
    /// EnteredHours, so 1.5 entered hours selects the "1.5" item. Nothing entered (0, which no item
    /// holds) gives -1, an empty picker.
    /// </summary>
    internal class TimeSheetPickerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not an IList of HoursCollection, including null, gives -1.
            IList<ViewModels.Register.HoursCollection> collection = value as IList<ViewModels.Register.HoursCollection>;
            if (collection == null)
            {
                return -1;
            }

            for (int i = 0; i < collection.Count; i++)
            {
                // Each item carries the day's EnteredHours, so the first item whose own Hours
                // equal it is selected.
                if (collection[i].Hours == collection[i].EnteredHours)
                {
                    return i;
                }
            }
            return -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // SelectedIndex binds two-way by default; the page reads the pick in
            // TimePickerSelectedIndexChanged, so the hours list itself is left alone.
            return Binding.DoNothing;
        }
    }
    /// <summary>
    /// Number as text with zero shown as an empty field. Back from the Entry, empty text is 0 and
    /// other text is parsed into the bound property's type (decimal Score, Int64 phone number);
    /// text that is no number leaves the property unchanged.
    /// </summary>
    internal class ZeroConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // The value must be numeric or numeric text. 0, 0.0 and 0.00 all equal zero and show
            // as empty; 12.5 shows as 12.5 in the binding's culture.
            if (System.Convert.ToDecimal(value, culture) == 0)
            {
                return string.Empty;
            }
            return System.Convert.ToString(value, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unwraps nullable targets, so a long? property is converted as long.
            Type type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            string text = value as string;
            decimal number = 0;

            // Blank text leaves number at 0, so clearing the field stores zero; unparseable text
            // skips the update.
            if (!string.IsNullOrWhiteSpace(text) && !decimal.TryParse(text, NumberStyles.Number, culture, out number))
            {
                return Binding.DoNothing;
            }
            try
            {
                // Narrowing rounds the decimal, so 12.7 into Int64 gives 13. A number too large
                // for the target type raises OverflowException, which is caught below.
                return System.Convert.ChangeType(number, type, culture);
            }
            catch (OverflowException)
            {
                return Binding.DoNothing;
            }
        }
    }



}

namespace ZalbeVex.Shared.Helper.Converters
{
    /// <summary>
    /// Month as its abbreviated name: 3, "3" or "March" give "Mar". Names are matched in the
    /// current culture, as the pages build them, then in the invariant one (code titles). Other
    /// text is returned unchanged.
    /// </summary>
    internal class AbbreviatedMonthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            string text = value.ToString().Trim();
            // Matching and output use CurrentCulture; the culture argument is not read.
            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
            int month;
            // Numeric text is taken as the month number directly, so 03 gives 3.
            if (!int.TryParse(text, out month))
            {
                // MonthNames is zero-based, so adding 1 gives the month number. No match gives -1
                // + 1 = 0, which leads to the invariant-culture try.
                month = Array.FindIndex(format.MonthNames, m => string.Equals(m, text, StringComparison.OrdinalIgnoreCase)) + 1;
                if (month == 0)
                {
                    month = Array.FindIndex(CultureInfo.InvariantCulture.DateTimeFormat.MonthNames,
                        m => string.Equals(m, text, StringComparison.OrdinalIgnoreCase)) + 1;
                }
            }

            // Numbers outside 1 to 12, and names found in neither culture, return the trimmed text
            // unchanged.
            if (month < 1 || month > 12)
            {
                return text;
            }
            return format.GetAbbreviatedMonthName(month);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
