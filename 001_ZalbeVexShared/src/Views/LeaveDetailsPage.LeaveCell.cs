/*
 * Builds, in code, the list row for a leave entry on the details page: a framed card with a header
 * of leave type and day count, a from/to timeline, duration and status, the reason, and edit and
 * cancel buttons. Row text binds to the row's item, while visibility flags are read through
 * ListViewBinding from the list view's own BindingContext, so one page-level flag shows or hides
 * that part in every row. Coded values go through a converter found by key, with CodesList as its
 * parameter. Resources are looked up on the page first and then on the application.
 */
using Portal.Presentation.Users.Business;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    public partial class LeaveDetailsPage : BasePage
    {
        /// <summary>
        /// Each call builds a new, independent control tree whose bindings stay empty until the
        /// cell gets an item as its BindingContext.
        /// </summary>
        private ViewCell CreateLeaveCell()
        {
            // Computed once and reused for the small captions FROM, TO, Duration, Status and
            // Reason.
            double microSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

            // Header: leave type and number of days
            var leaveTypeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold
            };
            // The raw LeaveType value is shown only after the CodesConverter resource maps it,
            // using CodesList.
            leaveTypeLabel.SetBinding(Label.TextProperty, CodesBinding("LeaveType", "CodesConverter"));
            // Bound to the list view's context, not the row item, so the leave type is shown or
            // hidden in all rows together.
            leaveTypeLabel.SetBinding(VisualElement.IsVisibleProperty, ListViewBinding("BindingContext.IsLeaveSummary"));

            var daysCaption = new Label
            {
                Text = "Days : ",
                HorizontalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold
            };
            var daysLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                Style = (Style)FindStaticResource("LabelHeader")
            };
            // Days has no converter, so the value is shown through the binding's default string
            // conversion.
            daysLabel.SetBinding(Label.TextProperty, new Binding("Days"));

            var daysLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                Children = { daysCaption, daysLabel }
            };

            // leaveTypeLabel expands to take the spare width, which keeps the day count on the
            // right edge even when the label is hidden.
            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(10),
                VerticalOptions = LayoutOptions.Center,
                Children = { leaveTypeLabel, daysLayout }
            };

            // Timeline: green dot, dashes, red dot
            var timelineLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Children =
                {
                    new Button { HeightRequest = 10, WidthRequest = 10, BorderRadius = 20, BackgroundColor = Color.Green },
                    new Label
                    {
                        LineBreakMode = LineBreakMode.NoWrap,
                        Text = "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -",
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalOptions = LayoutOptions.StartAndExpand
                    },
                    new Button { HeightRequest = 10, WidthRequest = 10, BorderRadius = 20, BackgroundColor = Color.Red }
                }
            };

            // Dates
            var fromDateLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                Style = (Style)FindStaticResource("LabelHeader")
            };
            // FromDate and ToDate both go through the same DateConverter resource.
            fromDateLabel.SetBinding(Label.TextProperty, new Binding("FromDate", converter: (IValueConverter)FindStaticResource("DateConverter")));

            // FROM expands while TO is set to End, so the two dates sit under the green and red
            // dots at opposite ends.
            var fromLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children =
                {
                    new Label { Text = "FROM", VerticalTextAlignment = TextAlignment.Center, FontSize = microSize },
                    fromDateLabel
                }
            };

            var toDateLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                Style = (Style)FindStaticResource("LabelHeader")
            };
            toDateLabel.SetBinding(Label.TextProperty, new Binding("ToDate", converter: (IValueConverter)FindStaticResource("DateConverter")));

            var toLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.End,
                Children =
                {
                    new Label { HorizontalOptions = LayoutOptions.End, Text = "TO", VerticalTextAlignment = TextAlignment.Center, FontSize = microSize },
                    toDateLabel
                }
            };

            var datesLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Children = { fromLayout, toLayout }
            };

            // Duration and status
            var durationCaption = new Label
            {
                Text = "Duration: ",
                FontSize = microSize,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Caption and value both follow IsLeaveType, so duration appears or disappears as a
            // pair while status always stays visible.
            durationCaption.SetBinding(VisualElement.IsVisibleProperty, ListViewBinding("BindingContext.IsLeaveType"));

            var durationLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center
            };
            durationLabel.SetBinding(Label.TextProperty, CodesBinding("Duration", "CodesConverter"));
            durationLabel.SetBinding(VisualElement.IsVisibleProperty, ListViewBinding("BindingContext.IsLeaveType"));

            var statusCaption = new Label
            {
                Text = "Status: ",
                HorizontalOptions = LayoutOptions.End,
                FontSize = microSize,
                VerticalTextAlignment = TextAlignment.Center
            };

            var statusLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Status text is the Approved code mapped through CodesConverter; the action buttons
            // read the same field to decide whether they are enabled.
            statusLabel.SetBinding(Label.TextProperty, CodesBinding("Approved", "CodesConverter"));

            var statusLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Children = { durationCaption, durationLabel, statusCaption, statusLabel }
            };

            // Reason
            var reasonLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            reasonLabel.SetBinding(Label.TextProperty, new Binding("Reason"));

            // The 20-unit bottom padding separates the reason from the action buttons below.
            var reasonLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.End,
                Padding = new Thickness(0, 0, 0, 20),
                Children =
                {
                    new Label
                    {
                        Text = "Reason: ",
                        FontSize = microSize,
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalTextAlignment = TextAlignment.Center
                    },
                    reasonLabel
                }
            };

            var detailsLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(10, 0, 10, 10),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { timelineLayout, datesLayout, statusLayout, reasonLayout }
            };

            // Edit and cancel actions
            var actionsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10, 0, 10, 10),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // This container's flag and each button's own flag must both be true for a button to
            // show.
            actionsLayout.SetBinding(VisualElement.IsVisibleProperty, ListViewBinding("BindingContext.EnableEdit"));

            // Four buttons share two handlers: the leave pair uses LeavesId and IsLeaveEditable,
            // the comp-off pair uses CompOffId and IsCompOffEditable. The clicked button carries
            // its id in CommandParameter.
            actionsLayout.Children.Add(CreateActionButton("EditLeaveConverter", "BindingContext.IsLeaveEditable", "LeavesId", "EditButton", EditLeave_Clicked));
            actionsLayout.Children.Add(CreateActionButton("EditLeaveConverter", "BindingContext.IsCompOffEditable", "CompOffId", "EditButton", EditLeave_Clicked));
            actionsLayout.Children.Add(CreateActionButton("CancelLeaveConverter", "BindingContext.IsLeaveEditable", "LeavesId", "CancelButton", CancelLeave_Clicked));
            actionsLayout.Children.Add(CreateActionButton("CancelLeaveConverter", "BindingContext.IsCompOffEditable", "CompOffId", "CancelButton", CancelLeave_Clicked));

            var cardLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(0),
                Children = { headerLayout, detailsLayout, actionsLayout }
            };

            // Zero padding on the frame leaves spacing to the inner layouts, and the 5-unit margin
            // separates adjacent cards.
            var frame = new Frame
            {
                Margin = new Thickness(5),
                Padding = new Thickness(0),
                Content = cardLayout
            };

            return new ViewCell { View = frame };
        }

        /// <summary>
        /// Enabled state comes from the row's Approved code through the given converter key, and
        /// visibility comes from a path on the list view's context. Only CommandParameter is set,
        /// not Command, so the click is handled entirely by the supplied event handler.
        /// </summary>
        private Button CreateActionButton(string enabledConverterKey, string visiblePath, string parameterPath, string styleKey, EventHandler clicked)
        {
            var button = new Button
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            button.SetBinding(VisualElement.IsEnabledProperty, CodesBinding("Approved", enabledConverterKey));
            button.SetBinding(VisualElement.IsVisibleProperty, ListViewBinding(visiblePath));
            button.SetBinding(Button.CommandParameterProperty, new Binding(parameterPath));
            // If styleKey is not found, the lookup returns null and the button keeps its default
            // look.
            button.Style = (Style)FindStaticResource(styleKey);
            // Each built cell attaches the handler to its own button, so a click is handled by the
            // page method with that button as sender.
            button.Clicked += clicked;
            return button;
        }

        /// <summary>
        /// The path resolves against the row item. CodesList is captured as it stands when the cell
        /// is built, so assigning a new list later does not reach bindings that already exist.
        /// </summary>
        private Binding CodesBinding(string path, string converterKey)
        {
            return new Binding(path, converter: (IValueConverter)FindStaticResource(converterKey), converterParameter: CodesList);
        }

        private Binding ListViewBinding(string path)
        {
            // Using DetailsListView as the source makes a path like "BindingContext.EnableEdit"
            // read from the list view's context rather than from the row.
            return new Binding(path, source: DetailsListView);
        }

        /// <summary>
        /// Returns the resource for key, or null if neither the page nor the application defines
        /// it.
        /// </summary>
        private object FindStaticResource(string key)
        {
            object value;
            // The page is checked first, so a page entry overrides an application entry with the
            // same key.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            // The null-conditional guards the case where Application.Current or its Resources is
            // not set.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // Callers cast this result to Style or IValueConverter. A null casts without error,
            // but a resource of another type throws InvalidCastException.
            return null;
        }
    }
}
