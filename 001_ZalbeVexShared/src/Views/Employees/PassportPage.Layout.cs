/*
 * Builds the whole Passport page in code. A hidden codes list and a grouped passport/visa list sit
 * in a content stack, with a "No Records" frame. The list and the frame both bind to the list's
 * own `ItemsSource.Count` through the same converter, and only the list passes "Inverse". A
 * floating add button and two hidden edit forms, one for passports and one for visas, are layered
 * over the content in one `AbsoluteLayout`. The helper methods build the repeated form parts and
 * resolve styles and converters by key.
 */
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Helper.CustomControls;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Employees
{
    public partial class PassportPage : BasePage
    {
        private ListView CodesList;
        private StackLayout DataStack;
        private ListView PassportListView;
        private StackLayout AddPassportVisaButton;
        private StackLayout EditPassportStack;
        private CustomEntry passportEntry;
        private CustomDatePicker FromDatePicker;
        private CustomDatePicker ToDatePicker;
        private StackLayout SavePassportStack;
        private StackLayout EditVisaStack;
        private CustomPicker PassportPicker;
        private CustomPicker CountryPicker;
        private CustomPicker TypePicker;
        private CustomDatePicker VisaFromDatePicker;
        private CustomDatePicker VisaToDatePicker;
        private StackLayout SaveVisaStack;

        /// <summary>
        /// Both edit stacks start hidden and overlay the content at the layout's default position,
        /// so showing or hiding them is left to the click handlers wired here.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Passport";

            CodesList = new ListView { IsVisible = false };
            CodesList.SetBinding(ListView.ItemsSourceProperty, "Codes");

            PassportListView = new ListView
            {
                HasUnevenRows = true,
                IsGroupingEnabled = true,
                SeparatorVisibility = SeparatorVisibility.None
            };
            // Each passport is a group: its card is the group header and its visas are the items.
            PassportListView.GroupHeaderTemplate = new DataTemplate(LoadPassportItemTemplate);
            PassportListView.ItemTemplate = new DataTemplate(LoadVisaItemTemplate);
            PassportListView.SetBinding(VisualElement.IsVisibleProperty, new Binding("ItemsSource.Count",
                converter: (IValueConverter)FindResource("DataSourceConverter"),
                converterParameter: "Inverse",
                source: PassportListView));

            var noRecordsFrame = new Frame
            {
                Margin = new Thickness(5),
                Content = new Label { Text = "No Records For Passport" }
            };
            noRecordsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("ItemsSource.Count",
                converter: (IValueConverter)FindResource("DataSourceConverter"),
                source: PassportListView));

            DataStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { noRecordsFrame, PassportListView }
            };

            var contentStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { CodesList, DataStack }
            };
            AbsoluteLayout.SetLayoutBounds(contentStack, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(contentStack, AbsoluteLayoutFlags.All);

            var addButton = new Button
            {
                BorderRadius = 20,
                HeightRequest = 40,
                WidthRequest = 40,
                Style = (Style)FindResource("FontAwesome"),
                Text = "\uF067",
                BackgroundColor = Color.SeaGreen,
                FontSize = FontSizeOf("15"),
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center
            };
            addButton.Clicked += AddPassportVisa_Clicked;

            AddPassportVisaButton = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Children = { addButton }
            };
            AbsoluteLayout.SetLayoutBounds(AddPassportVisaButton, new Rectangle(0.95, 0.95, 60, 60));
            AbsoluteLayout.SetLayoutFlags(AddPassportVisaButton, AbsoluteLayoutFlags.PositionProportional);

            passportEntry = new CustomEntry
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            passportEntry.SetBinding(Entry.TextProperty, "PassportNumber");

            FromDatePicker = CreateDatePicker("PassportIssueDate");
            ToDatePicker = CreateDatePicker("PassportExpiryDate");

            var passportGrid = CreateFormGrid();
            passportGrid.Children.Add(CreateHeaderLabel("Number *"), 0, 0);
            passportGrid.Children.Add(passportEntry, 1, 0);
            passportGrid.Children.Add(CreateHeaderLabel("Issue Date *"), 0, 1);
            passportGrid.Children.Add(FromDatePicker, 1, 1);
            passportGrid.Children.Add(CreateHeaderLabel("Expiry Date *"), 0, 2);
            passportGrid.Children.Add(ToDatePicker, 1, 2);

            var savePassportButton = new Button { Style = (Style)FindResource("SaveButton") };
            savePassportButton.Clicked += SavePassport_Clicked;
            var cancelPassportButton = new Button { Style = (Style)FindResource("CancelButton") };
            cancelPassportButton.Clicked += CancelPassport_Clicked;

            SavePassportStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children = { savePassportButton, cancelPassportButton }
            };

            EditPassportStack = new StackLayout
            {
                IsVisible = false,
                Children = { passportGrid, SavePassportStack, CreateRequiredFieldsLabel() }
            };

            PassportPicker = CreatePicker("PassportNumber");
            CountryPicker = CreatePicker("Title");
            TypePicker = CreatePicker("Title");
            VisaFromDatePicker = CreateDatePicker("VisaIssueDate");
            VisaToDatePicker = CreateDatePicker("VisaExpiryDate");

            var visaGrid = CreateFormGrid();
            visaGrid.Children.Add(CreateHeaderLabel("Passport *"), 0, 0);
            visaGrid.Children.Add(PassportPicker, 1, 0);
            visaGrid.Children.Add(CreateHeaderLabel("Country *"), 0, 1);
            visaGrid.Children.Add(CountryPicker, 1, 1);
            visaGrid.Children.Add(CreateHeaderLabel("Type *"), 0, 2);
            visaGrid.Children.Add(TypePicker, 1, 2);
            visaGrid.Children.Add(CreateHeaderLabel("Issue Date *"), 0, 3);
            visaGrid.Children.Add(VisaFromDatePicker, 1, 3);
            visaGrid.Children.Add(CreateHeaderLabel("Expiry Date *"), 0, 4);
            visaGrid.Children.Add(VisaToDatePicker, 1, 4);

            var saveVisaButton = new Button { Style = (Style)FindResource("SaveButton") };
            saveVisaButton.Clicked += SaveVisa_Clicked;
            var cancelVisaButton = new Button { Style = (Style)FindResource("CancelButton") };
            cancelVisaButton.Clicked += CancelVisa_Clicked;

            SaveVisaStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children = { saveVisaButton, cancelVisaButton }
            };

            EditVisaStack = new StackLayout
            {
                IsVisible = false,
                Children = { visaGrid, SaveVisaStack, CreateRequiredFieldsLabel() }
            };

            var rootLayout = new AbsoluteLayout { Padding = new Thickness(20) };
            rootLayout.Children.Add(contentStack);
            rootLayout.Children.Add(AddPassportVisaButton);
            rootLayout.Children.Add(EditPassportStack);
            rootLayout.Children.Add(EditVisaStack);

            ChildContent = rootLayout;
        }

        /// <summary>
        /// Page resources win over application resources; a key found in neither yields null, and
        /// callers then cast it to a null `Style` or converter instead of failing.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var localValue))
                return localValue;

            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue;

            return null;
        }

        /// <summary>
        /// `FontSizeConverter` accepts numbers such as "15" as well as named sizes such as "Small",
        /// "Medium" or "Micro".
        /// </summary>
        private static double FontSizeOf(string size)
        {
            return (double)new FontSizeConverter().ConvertFromInvariantString(size);
        }

        /// <summary>
        /// Callers place header labels in column 0 and inputs in column 1 with `Children.Add(view,
        /// column, row)`.
        /// </summary>
        private static Grid CreateFormGrid()
        {
            return new Grid
            {
                RowSpacing = 10,
                ColumnSpacing = 10,
                HorizontalOptions = LayoutOptions.Center,
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto } }
            };
        }

        private Label CreateHeaderLabel(string text)
        {
            return new Label
            {
                Style = (Style)FindResource("LabelHeader"),
                Text = text,
                VerticalOptions = LayoutOptions.End
            };
        }

        /// <summary>
        /// The date is bound to `datePath` on the page's binding context; "D" is the long date
        /// pattern.
        /// </summary>
        private static CustomDatePicker CreateDatePicker(string datePath)
        {
            var picker = new CustomDatePicker
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Format = "D",
                FontSize = FontSizeOf("Small")
            };
            picker.SetBinding(DatePicker.DateProperty, datePath);
            return picker;
        }

        /// <summary>
        /// Only the display binding is set here; each picker's `ItemsSource` is assigned elsewhere.
        /// </summary>
        private static CustomPicker CreatePicker(string displayPath)
        {
            return new CustomPicker
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = FontSizeOf("Medium"),
                VerticalOptions = LayoutOptions.End,
                ItemDisplayBinding = new Binding(displayPath)
            };
        }

        private static Label CreateRequiredFieldsLabel()
        {
            return new Label
            {
                Text = "* Please Fill all the Required Fields",
                FontSize = FontSizeOf("Micro"),
                FontAttributes = FontAttributes.Italic,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
        }
    }
}
