/*
 * Builds a page listing the given holidays by ascending date, computed once in the constructor.
 * Each row shows the formatted date and weekday, the holiday's Value as its name, its Type, and a
 * Half Day mark bound to isHalfday.
 */
using System.Collections.Generic;
using System.Linq;
using Portal.Gateways.Users.Core.Models;
using Xamarin.Forms;

namespace ZalbeVex.Shared.Views.LMS
{
    /// <summary>
    /// Lists the given holidays in date order: date and weekday, name, type and a half-day mark.
    /// </summary>
    public class HolidayCalendar : ContentPage
    {
        public HolidayCalendar(List<HolidayData> holidays)
        {
            Title = "Holidays";
            // A null list is treated as empty. OrderBy is stable, so holidays on the same date
            // keep their input order. The sorted copy means later changes to the caller's list are
            // not shown.
            var items = (holidays ?? new List<HolidayData>()).OrderBy(h => h.Date).ToList();

            // ItemsSource is assigned rather than bound, so the list's contents and visibility are
            // fixed at construction.
            var holidayList = new ListView
            {
                HasUnevenRows = true,
                SelectionMode = ListViewSelectionMode.None,
                ItemTemplate = new DataTemplate(CreateHolidayCell),
                ItemsSource = items,
                IsVisible = items.Count > 0
            };

            Content = new StackLayout
            {
                Padding = 10,
                Children =
                {
                    new Frame { Margin = 5, IsVisible = items.Count == 0, Content = new Label { Text = "No Records Found" } },
                    holidayList
                }
            };
        }

        private static ViewCell CreateHolidayCell()
        {
            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double microSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

            var dateLabel = new Label { FontSize = smallSize, FontAttributes = FontAttributes.Bold, TextColor = Color.Black };
            // The two Date bindings give the day, abbreviated month name and year, then the full
            // weekday name; month and day names follow the current culture.
            dateLabel.SetBinding(Label.TextProperty, "Date", stringFormat: "{0:dd-MMM-yyyy}");
            var dayLabel = new Label { FontSize = microSize };
            dayLabel.SetBinding(Label.TextProperty, "Date", stringFormat: "{0:dddd}");

            var nameLabel = new Label { FontSize = smallSize, TextColor = Color.FromHex("#123e57"), FontAttributes = FontAttributes.Bold };
            nameLabel.SetBinding(Label.TextProperty, "Value");
            var typeLabel = new Label { FontSize = microSize };
            typeLabel.SetBinding(Label.TextProperty, "Type");
            var halfDayLabel = new Label { Text = "Half Day", FontSize = microSize, TextColor = Color.Tomato };
            // The binding path is case-sensitive, so it must match the model's isHalfday exactly;
            // the label stays hidden when the value is false.
            halfDayLabel.SetBinding(VisualElement.IsVisibleProperty, "isHalfday");

            // A fixed 100-unit column for the date keeps the names aligned; the second column
            // takes the remaining width.
            var grid = new Grid
            {
                Margin = new Thickness(0, 5),
                ColumnSpacing = 15,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(100) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            grid.Children.Add(new StackLayout { Children = { dateLabel, dayLabel } }, 0, 0);
            grid.Children.Add(new StackLayout
            {
                Children =
                {
                    nameLabel,
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { typeLabel, halfDayLabel } }
                }
            }, 1, 0);

            return new ViewCell { View = grid };
        }
    }
}
