/*
 * Builds the list cell that shows one passport, and looks up the resources that cell needs.
 * LoadPassportItemTemplate nests a frame, a vertical stack and two horizontal rows inside a
 * CustomViewCell, and binds labels to PassportNumber, PassportIssueDate and PassportExpiryDate of
 * the cell's bound item. Two icon labels carry tap recognizers that send the item's PassportId as
 * their command parameter and raise EditPassport_Clicked and DeletePassport_Clicked.
 * GetStaticResource supplies the style, background color and date converter, checking page
 * resources before application resources.
 */
using ZalbeVex.Shared.Helper;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Employees
{
    public partial class PassportPage : BasePage
    {
        /// <summary>
        /// Refreshes the on appearing.
        /// </summary>
        protected override void RefreshOnAppearing()
        {
            base.RefreshOnAppearing();
        }

        /// <summary>
        /// Builds the list cell that shows one passport.
        /// </summary>
        private object LoadPassportItemTemplate()
        {
            // The fixed height of 100 sets the row size, and the selected background comes from
            // the ListViewBgDefault resource.
            var cell = new CustomViewCell
            {
                SelectedBackgroundColor = (Color)GetStaticResource("ListViewBgDefault"),
                Height = 100d
            };

            var frame = new Frame
            {
                BackgroundColor = Color.FromHex("#123E57")
            };

            var content = new StackLayout
            {
                Margin = new Thickness(5d)
            };

            var headerRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };

            // StartAndExpand lets the number take the spare width so the icon stack sits at the
            // right edge, and TailTruncation cuts a long number to one line instead of wrapping
            // it.
            var numberLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.White
            };
            numberLabel.SetBinding(Label.TextProperty, "PassportNumber");
            headerRow.Children.Add(numberLabel);

            // MinimumWidthRequest keeps room for both icons when a long number competes for width.
            var actions = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                Spacing = 20d,
                MinimumWidthRequest = 60d
            };

            var editLabel = new Label
            {
                Style = (Style)GetStaticResource("FontAwesome"),
                Text = "\uF040",
                TextColor = Color.White,
                FontSize = 15d
            };
            var editTap = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            editTap.Tapped += EditPassport_Clicked;
            // Because all rows share one Tapped handler, each recognizer carries its own row's
            // PassportId so a tap can be traced to its item.
            editTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "PassportId");
            editLabel.GestureRecognizers.Add(editTap);
            actions.Children.Add(editLabel);

            var deleteLabel = new Label
            {
                Style = (Style)GetStaticResource("FontAwesome"),
                Text = "\uF014",
                TextColor = Color.White,
                FontSize = 15d
            };
            var deleteTap = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            deleteTap.Tapped += DeletePassport_Clicked;
            deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "PassportId");
            deleteLabel.GestureRecognizers.Add(deleteTap);
            actions.Children.Add(deleteLabel);

            headerRow.Children.Add(actions);
            content.Children.Add(headerRow);

            var datesRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };

            var issueDateLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.White
            };
            // The DateConverter resource turns the bound issue date into label text, and the
            // expiry label below uses the same converter.
            issueDateLabel.SetBinding(Label.TextProperty,
                new Binding("PassportIssueDate", converter: (IValueConverter)GetStaticResource("DateConverter")));
            datesRow.Children.Add(issueDateLabel);

            var expiryDateLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.White
            };
            expiryDateLabel.SetBinding(Label.TextProperty,
                new Binding("PassportExpiryDate", converter: (IValueConverter)GetStaticResource("DateConverter")));
            datesRow.Children.Add(expiryDateLabel);

            content.Children.Add(datesRow);
            frame.Content = content;
            cell.View = frame;
            return cell;
        }

        /// <summary>
        /// Looks a resource up in the page first, then in the application.
        /// </summary>
        private object GetStaticResource(string key)
        {
            // The null check covers a page with no resource dictionary of its own, so the lookup
            // falls through to the application.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // The indexer throws KeyNotFoundException when the key is absent here too, so every
            // key used above must be defined on the page or in the application.
            return Application.Current.Resources[key];
        }
    }
}
