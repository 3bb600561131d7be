/*
 * Builds a two-tab page whose first tab is a passport page and second an identity page, either
 * without a view model or sharing one passed-in view model between both tabs.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVex.Shared.ViewModels;


namespace ZalbeVex.Shared.Views.Employees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdentityTabPage : TabbedPage
    {
        public IdentityTabPage()
        {
            InitializeComponent();

            var page = new IdentityPage();
            var second = new PassportPage();
            // Insertion order sets tab order, so the passport tab appears first.
            Children.Add(second);
            Children.Add(page);

        }

        public IdentityTabPage(PersonViewModel viewModel)
        {
            InitializeComponent();
            // Both pages get the same view model instance.
            var page = new IdentityPage(viewModel);
            var second = new PassportPage(viewModel);
            Children.Add(second);
            Children.Add(page);
        }
    }
}
