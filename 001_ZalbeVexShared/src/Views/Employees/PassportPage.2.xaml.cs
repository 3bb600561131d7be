using ZalbeVex.Shared.Business.Employees;
using ZalbeVex.Shared.Domain.Models;
using ZalbeVex.Shared.Domain.Models.Employees;
using ZalbeVex.Shared.Domain.Requests.Employees;
using ZalbeVex.Shared.Domain.Responses;
using ZalbeVex.Shared.Domain.Settings;
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Helper.CustomControls;
using ZalbeVex.Shared.Helper.FontAwesome;
using ZalbeVex.Shared.ViewModels.Employees;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Employees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PassportPage : BasePage
    {
        private readonly ListsViewModel listsViewModel;
        private readonly PassportViewModel _viewModel;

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

        public PassportPage()
        {
            InitializeComponent();

            listsViewModel = new ListsViewModel();
            _viewModel = new PassportViewModel();

            FillList();
        }

        /// <summary>
        /// Builds the page in code. The list and the two edit forms all sit in one AbsoluteLayout,
        /// and visibility decides which of them shows.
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
        /// Looks in page resources first, then in application resources, and returns null when
        /// neither has the key. The style and converter casts that use it then receive null.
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
        /// Accepts either a number like "15" or a named size like "Small", converted with the
        /// invariant culture.
        /// </summary>
        private static double FontSizeOf(string size)
        {
            return (double)new FontSizeConverter().ConvertFromInvariantString(size);
        }

        /// <summary>
        /// Only the first row and column are defined as Auto; the rows and columns added later at
        /// higher indexes rely on the grid's default sizing.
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

        /// <summary>
        /// Shows the stored passports and refreshes the summary from the first item, or hides the
        /// add button when the list is empty. It then reloads the three pickers.
        /// </summary>
        private void FillList()
        {
            // This is null unless the hidden list's binding has produced a List of
            // ModelLookupTypeResult.
            var Lists = CodesList.ItemsSource as List<ModelLookupTypeResult>;

            var Data = _viewModel.Passport;
            if (Data != null && Data.Count > 0)
            {
                PassportListView.ItemsSource = Data;
                SummaryWorker.UpdatePassport(Data.FirstOrDefault().Type, Data.FirstOrDefault().PassportDetails, Lists);
            }
            else
            {
                AddPassportVisaButton.IsVisible = false;
            }

            // The passport picker is filled from CivilStatus.
            var ccList = PassportPicker.ItemsSource = _viewModel.CivilStatus.ToList();
            var countryPickerData = CountryPicker.ItemsSource = _viewModel.Countries.ToList();
            var typePickerData = TypePicker.ItemsSource = _viewModel.Types.ToList();
        }

        private void AddPassportVisa_Clicked(object sender, EventArgs e)
        {
            DataStack.Children.Clear();
            EditPassportStack.IsVisible = true;

            try
            {
                AddEntities();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Validation runs before the confirm dialog; when it reports an error, nothing is sent.
        /// </summary>
        async void SavePassport_Clicked(object sender, EventArgs e)
        {
            bool IsError = false;
            UiUtils.AssertPassport(FromDatePicker, ToDatePicker, PassportPicker, passportEntry, out IsError);
            if (IsError)
                return;

            try
            {
                if (await ConfirmMessage(SaveTitle, ConfirmSaveBody, OptionYes))
                {
                    try
                    {
                        ActivityIndicatorHelper.Start();
                        SavePassportStack.IsVisible = false;

                        var Response = _viewModel.PassportAdd(new DataPassportItem()
                        {
                            PassportID = 0,
                            PassportNumber = passportEntry.Text,
                            PassportIssueDate = FromDatePicker.Date,
                            PassportExpiryDate = ToDatePicker.Date,
                            E_Passport = PassportPicker.SelectedIndex
                        });

                        if (Response.ErrorType == (int)ErrorTypeDomain.Exceptional)
                            await DisplayAlert(ErrorTitle, Response.ErrorMessage, OptionOk);
                        else
                        {
                            DataStack.Children.Clear();

                            var Data = _viewModel.Passport;
                            if (Data != null && Data.Count > 0)
                            {
                                PassportListView.ItemsSource = Data;
                                AddPassportVisaButton.IsVisible = false;
                            }
                            else
                            {
                                AddPassportVisaButton.IsVisible = true;
                            }
                        }
                    }
                    catch { }
                    finally
                    {
                        EditPassportStack.IsVisible = false;
                        SavePassportStack.IsVisible = true;

                        FillList();
                        ActivityIndicatorHelper.Stop();
                    }
                }
            }
            catch { }
        }

        private void CancelPassport_Clicked(object sender, EventArgs e)
        {
            EditPassportStack.IsVisible = false;
            FillList();
        }

        async void SaveVisa_Clicked(object sender, EventArgs e)
        {
            bool IsError = false;
            UiUtils.AssertVisa(VisaFromDatePicker, VisaToDatePicker, TypePicker, CountryPicker, out IsError);
            if (IsError)
                return;

            try
            {
                if (await ConfirmMessage(SaveTitle, ConfirmSaveBody, OptionYes))
                {
                    try
                    {
                        ActivityIndicatorHelper.Start();
                        // The visa flow hides the passport save buttons here, not the visa ones;
                        // SaveVisaStack is only hidden in the finally block below.
                        SavePassportStack.IsVisible = false;

                        var Response = _viewModel.PassportAdd(new DataPassportItem()
                        {
                            PassportID = 0,
                            Type = TypePicker.SelectedIndex,
                            CountryID = CountryPicker.SelectedIndex,
                            PassportIssueDate = VisaFromDatePicker.Date,
                            PassportExpiryDate = VisaToDatePicker.Date
                        });

                        if (Response.ErrorType == (int)ErrorTypeDomain.Exceptional)
                            await DisplayAlert(ErrorTitle, Response.ErrorMessage, OptionOk);
                        else
                        {
                            DataStack.Children.Clear();

                            var Data = _viewModel.Passport;
                            if (Data != null && Data.Count > 0)
                            {
                                PassportListView.ItemsSource = Data;
                                AddPassportVisaButton.IsVisible = false;
                            }
                            else
                            {
                                AddPassportVisaButton.IsVisible = true;
                            }
                        }

                    }
                    catch { }
                    finally
                    {
                        SaveVisaStack.IsVisible = false;
                        EditVisaStack.IsVisible = false;
                        SavePassportStack.IsVisible = true;

                        FillList();
                        ActivityIndicatorHelper.Stop();
                    }
                }
            }
            catch { }
        }

        private void CancelVisa_Clicked(object sender, EventArgs e)
        {
            SaveVisaStack.IsVisible = false;
            EditVisaStack.IsVisible = false;
            FillList();
        }
    }
}
