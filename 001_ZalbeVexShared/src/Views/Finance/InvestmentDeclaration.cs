/*
 * Builds in code a read-only page over the BindingContext's DeclarationList and Codes properties.
 * The grouped list shows one header per group and one row per declaration. Category and status ids
 * are shown as titles through CodeTitle, which hands every CodesConverter the hidden _codesList.
 * That is why CreateDeclarationCell is an instance method while CreateSectionCell, which needs no
 * page state, is static. Both templates are invoked per cell, so every row gets its own labels and
 * converters.
 */
using Xamarin.Forms;
using ZalbeVex.Shared.Helper;

namespace ZalbeVex.Shared.Views.Finance
{
    /// <summary>
    /// Shows a DeclarationViewModel (set as BindingContext by FinanceMenu): declarations grouped
    /// by Section, each with its category and status titles, description, and declared and actual
    /// amounts.
    /// </summary>
    public class InvestmentDeclaration : ContentPage
    {
        /// <summary>
        /// Set once in the constructor, before any cell exists, so every CodeTitle binding created
        /// later sees the same list.
        /// </summary>
        private readonly ListView _codesList;

        public InvestmentDeclaration()
        {
            Title = "Investment Declaration";

            // Hidden list holding the codes, passed to CodesConverter as in the XAML pages.
            _codesList = new ListView { IsVisible = false };
            // Neither list has a BindingContext of its own, so both inherit the page's; until it
            // is set, both stay empty.
            _codesList.SetBinding(ListView.ItemsSourceProperty, "Codes");

            // With grouping enabled, each item of DeclarationList is itself a group: the header
            // template binds to the group's Section, and the item template binds to each
            // declaration inside it.
            var declarationList = new ListView
            {
                HasUnevenRows = true,
                IsGroupingEnabled = true,
                SelectionMode = ListViewSelectionMode.None,
                GroupHeaderTemplate = new DataTemplate(CreateSectionCell),
                ItemTemplate = new DataTemplate(CreateDeclarationCell)
            };
            declarationList.SetBinding(ListView.ItemsSourceProperty, "DeclarationList");

            Content = new StackLayout
            {
                Padding = 10,
                Children = { _codesList, declarationList }
            };
        }

        private static ViewCell CreateSectionCell()
        {
            // Bold black text and centring are set first; the LabelLargeHeader style is applied as
            // a dynamic resource, so it follows later changes to that resource.
            var sectionLabel = new Label { TextColor = Color.Black, FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.Center };
            sectionLabel.SetBinding(Label.TextProperty, "Section");
            sectionLabel.SetDynamicResource(VisualElement.StyleProperty, "LabelLargeHeader");
            return new ViewCell { View = sectionLabel };
        }

        private ViewCell CreateDeclarationCell()
        {
            // Named sizes are looked up each time a cell is built, so they are read per row rather
            // than cached on the page.
            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double microSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

            var categoryLabel = new Label { FontSize = smallSize, FontAttributes = FontAttributes.Bold, TextColor = Color.Black, HorizontalOptions = LayoutOptions.StartAndExpand };
            categoryLabel.SetBinding(Label.TextProperty, CodeTitle("Category"));
            var statusLabel = new Label { FontSize = microSize, HorizontalOptions = LayoutOptions.End };
            statusLabel.SetBinding(Label.TextProperty, CodeTitle("Status"));
            var descriptionLabel = new Label { FontSize = microSize };
            descriptionLabel.SetBinding(Label.TextProperty, "Description");

            var valuesLabel = new Label { FontSize = smallSize };
            // N2 gives two decimals with group separators, so 12500 shows as "12,500.00" under a
            // culture that uses those separators; a null amount shows "-".
            valuesLabel.SetBinding(Label.TextProperty, new Binding("Values", stringFormat: "{0:N2}") { TargetNullValue = "-" });
            var actualLabel = new Label { FontSize = smallSize };
            actualLabel.SetBinding(Label.TextProperty, new Binding("Actual", stringFormat: "{0:N2}") { TargetNullValue = "-" });

            // Two equal columns: row 0 holds the captions and row 1 the amounts, with declared on
            // the left and actual on the right.
            var amounts = new Grid
            {
                RowSpacing = 0,
                ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition() }
            };
            amounts.Children.Add(new Label { Text = "Declared", FontSize = microSize }, 0, 0);
            amounts.Children.Add(new Label { Text = "Actual", FontSize = microSize }, 1, 0);
            amounts.Children.Add(valuesLabel, 0, 1);
            amounts.Children.Add(actualLabel, 1, 1);

            return new ViewCell
            {
                View = new StackLayout
                {
                    Margin = new Thickness(0, 5),
                    Spacing = 2,
                    Children =
                    {
                        new StackLayout { Orientation = StackOrientation.Horizontal, Children = { categoryLabel, statusLabel } },
                        descriptionLabel,
                        amounts
                    }
                }
            };
        }

        /// <summary>
        /// Binding that shows the Title of the code whose id is at path.
        /// </summary>
        private Binding CodeTitle(string path)
        {
            // Each call makes a new converter, so no converter state is shared between the
            // category and status labels.
            return new Binding(path, converter: new CodesConverter(), converterParameter: _codesList);
        }
    }
}
