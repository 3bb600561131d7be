using System;
using Xamarin.Forms;
using ZalbeVex.Shared.Helper;

namespace ZalbeVex.Shared.Views.Employees
{
    public partial class PassportPage : BasePage
    {
        /// <summary>
        /// Builds one visa card and returns it as the cell for a single list item. The tree is a
        /// CustomViewCell holding a Frame, which holds an AbsoluteLayout with two children: a
        /// vertical stack of four label rows, and a small horizontal stack with the edit and delete
        /// icons. Each call builds a fresh tree, so no control is shared between cards.
        /// </summary>
        private object LoadVisaItemTemplate()
        {
            // The result is cast straight to Color, so ListViewBgDefault must hold a Color. A
            // resource of any other type throws InvalidCastException when the card is created,
            // not when the page loads.
            // SelectedBackgroundColor is a property of CustomViewCell and is set from the
            // resource before any content is built.
            var cell = new CustomViewCell
            {
                SelectedBackgroundColor = (Color)GetStaticResource("ListViewBgDefault")
            };

            // A uniform 5-unit margin on every side of the card.
            var frame = new Frame
            {
                Margin = new Thickness(5)
            };

            var absoluteLayout = new AbsoluteLayout();

            var rows = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center
            };
            // The rectangle is (x 0, y 0, width 1, height 140). With PositionProportional and
            // WidthProportional, x and y are fractions and the width of 1 means the full card
            // width, while the height stays at a fixed 140 units. The four rows must fit
            // inside that height.
            AbsoluteLayout.SetLayoutBounds(rows, new Rectangle(0, 0, 1, 140));
            // These flags decide how the numbers in the bounds above are read. Changing them
            // changes whether each value is a fraction or a fixed size.
            AbsoluteLayout.SetLayoutFlags(rows, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);

            // CodesConverter must resolve to an IValueConverter, or this cast fails for every
            // card. The page's hidden CodesList is passed to the converter as its parameter, so
            // the country text depends on what that converter does with it.
            var codesConverter = (IValueConverter)GetStaticResource("CodesConverter");
            rows.Children.Add(CreateVisaRow("Country", new Binding("Country", converter: codesConverter, converterParameter: CodesList)));
            // Visa Type uses the same converter and the same CodesList parameter as Country.
            // Only the bound path differs, so both fields are translated by one lookup.
            // The binding reads the VisaType property of the visa item. A rename on the model
            // silently leaves this label empty, because binding failures do not throw.
            rows.Children.Add(CreateVisaRow("Visa Type", new Binding("VisaType", converter: codesConverter, converterParameter: CodesList)));

            // Issue date and expiry date both go through DateConverter. That resource must
            // exist and be an IValueConverter, or card creation throws at the cast below.
            // No converter parameter is set for dates, so DateConverter receives null as its
            // parameter.
            var dateConverter = (IValueConverter)GetStaticResource("DateConverter");
            rows.Children.Add(CreateVisaRow("Visa Issue Date", new Binding("VisaIssueDate", converter: dateConverter)));
            // The expiry-date row is the last of the four rows. It still has to fit within the
            // fixed 140-unit height of the column.
            rows.Children.Add(CreateVisaRow("Visa Expiry Date", new Binding("VisaExpiryDate", converter: dateConverter)));

            // The text column is added to the AbsoluteLayout first, so everything added later
            // is drawn over it.
            absoluteLayout.Children.Add(rows);

            // This stack is added to the AbsoluteLayout after the text column, so it is drawn
            // on top of it. The icons overlap the right end of the rows instead of taking
            // their own column.
            // With two 20-size icons and 20 spacing, the strip fits inside its 80-unit width.
            // A transparent background lets the text rows under the overlapping strip stay
            // visible.
            var icons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 20d,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.End
            };
            // The rectangle is (x 0.99, y 0, width 80, height 40). Only the position is
            // proportional, so the icon strip is a fixed 80 by 40 box placed at 99% across the
            // free width, which pins it to the right edge at the top.
            AbsoluteLayout.SetLayoutBounds(icons, new Rectangle(0.99, 0, 80, 40));
            AbsoluteLayout.SetLayoutFlags(icons, AbsoluteLayoutFlags.PositionProportional);

            // The character only renders as an icon if the font from the FontAwesome style is
            // available on the device. Otherwise a placeholder glyph is shown.
            icons.Children.Add(CreateVisaIcon("\uf040", Color.FromHex("#123E57"), EditVisa_Clicked));
            // A different glyph from the edit icon, drawn with the same style. Delete is
            // coloured Tomato, while edit uses the fixed colour above. These are the only visual
            // cue separating the two actions. Nothing in this template asks for confirmation, so
            // any confirmation has to happen in DeleteVisa_Clicked.
            icons.Children.Add(CreateVisaIcon("\uf014", Color.Tomato, DeleteVisa_Clicked));

            // The icon strip must be added after the text column so it stays on top of it in
            // drawing and hit-testing. Adding it first would let the column cover the icons
            // and swallow the taps.
            absoluteLayout.Children.Add(icons);
            // The frame wraps the whole card, and its 5-unit margin separates neighbouring
            // cards in the list.
            frame.Content = absoluteLayout;
            // The cell is only given its view once the whole tree is assembled, so no
            // half-built card is ever attached.
            cell.View = frame;
            return cell;
        }

        /// <summary>
        /// One caption-plus-value row of the visa card.
        /// </summary>
        private static StackLayout CreateVisaRow(string caption, Binding valueBinding)
        {
            // Each row gets a 5-unit margin and lays its caption and value side by side.
            // StartAndExpand left-aligns the row and lets it take the leftover width in the
            // column.
            var row = new StackLayout
            {
                Margin = new Thickness(5),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            // Each caption is fixed text. Only the value label next to it is bound. Captions use
            // a bold, medium-size font so they stand apart from the bound values next to them.
            row.Children.Add(new Label
            {
                Text = caption,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = FontSizeOf("Medium")
            });
            var value = new Label
            {
                VerticalTextAlignment = TextAlignment.Center
            };
            // No Source is given, so the binding resolves its path against the cell's
            // BindingContext, which is the visa item the list supplies for this row.
            value.SetBinding(Label.TextProperty, valueBinding);
            row.Children.Add(value);
            return row;
        }

        /// <summary>
        /// An edit or delete glyph that calls the handler with the visa's VisaId on a tap.
        /// </summary>
        private Label CreateVisaIcon(string glyph, Color color, EventHandler tapped)
        {
            // Both icons use the same FontAwesome style resource, so they change together if
            // that style changes. FontAwesome must resolve to a Style, not a font-family string.
            // The cast fails otherwise. The style is applied before Text and TextColor are set;
            // values set directly on the label override anything the style sets for the same
            // properties.
            var icon = new Label
            {
                Style = (Style)GetStaticResource("FontAwesome"),
                Text = glyph,
                TextColor = color,
                FontSize = 20d
            };
            // A single tap triggers the action. A value above 1 would require a double tap.
            var tap = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            // The handler lives on the page instance. Each card's recogniser subscribes to it,
            // and it is unsubscribed only when the recogniser is released.
            tap.Tapped += tapped;
            // The binding reads VisaId from the visa item and stores it as the recogniser's
            // CommandParameter, which the tap hands to the handler as TappedEventArgs.Parameter.
            // Both icons bind the same VisaId path, so the two handlers tell themselves apart by
            // which method runs, not by the argument.
            // The binding is set on the recogniser, which is not a child in the visual tree.
            // The id flows only because a recogniser takes its BindingContext from the label
            // it is attached to, so it must be added to the label below.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "VisaId");
            // The recogniser is attached to the label itself, so only taps on the glyph count,
            // not taps on the whole strip.
            icon.GestureRecognizers.Add(tap);
            return icon;
        }
    }
}
