/*
 * Builds the page in code: hidden bound labels, a details list, and a "No Records Found" frame
 * whose visibility comes from a converter on the list's item count.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    public partial class LeaveDetailsPage : BasePage
    {
        private Label leaveType, isLeaveType, isLeaveSummary, enableEdit;
        private ListView CodesList, DetailsListView;

        private void InitializeComponent()
        {
            var layout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(20)
            };

            leaveType = new Label { IsVisible = false };
            leaveType.SetBinding(Label.TextProperty, "LeaveType");
            layout.Children.Add(leaveType);

            isLeaveType = new Label { IsVisible = false };
            isLeaveType.SetBinding(Label.TextProperty, "IsLeaveType");
            layout.Children.Add(isLeaveType);

            isLeaveSummary = new Label { IsVisible = false };
            isLeaveSummary.SetBinding(Label.TextProperty, "IsLeaveSummary");
            layout.Children.Add(isLeaveSummary);

            enableEdit = new Label { IsVisible = false };
            enableEdit.SetBinding(Label.TextProperty, "IsLeaveSummary");
            layout.Children.Add(enableEdit);

            CodesList = new ListView { IsVisible = false };
            CodesList.SetBinding(ListView.ItemsSourceProperty, "Codes");
            layout.Children.Add(CodesList);

            DetailsListView = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None
            };

            object converter;
            if (!Resources.TryGetValue("DataSourceConverter", out converter))
                converter = Application.Current.Resources["DataSourceConverter"];

            var emptyFrame = new Frame
            {
                Margin = new Thickness(5),
                Content = new Label { Text = "No Records Found" }
            };
            emptyFrame.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ItemsSource.Count", converter: (IValueConverter)converter, source: DetailsListView));
            layout.Children.Add(emptyFrame);

            var templateLoader = new DetailsTemplateLoader { root = this };
            var detailsTemplate = new DataTemplate(templateLoader.LoadDataTemplate);
            templateLoader.parentValues = new object[] { detailsTemplate, DetailsListView, layout, this };
            DetailsListView.ItemTemplate = detailsTemplate;
            layout.Children.Add(DetailsListView);

            ChildContent = layout;
        }

        private sealed partial class DetailsTemplateLoader
        {
            internal object[] parentValues;
            internal LeaveDetailsPage root;

            internal object LoadDataTemplate()
            {
                // Each list cell is created by the owning page.
                return root.CreateLeaveCell();
            }
        }
    }
}
