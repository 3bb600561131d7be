namespace ZalbeVex.Shared.Views.Employees {
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MyTeamEmployeePage : BasePage {
        private ZalbeVex.Shared.ViewModels.PersonViewModel vm;
        
        /// <summary>
        /// Leaves vm null and sets no binding context of its own.
        /// </summary>
        public MyTeamEmployeePage() {
            this.InitializeComponent();
        }
        
        public MyTeamEmployeePage(ZalbeVex.Shared.ViewModels.PersonViewModel employee) {
            // These attached properties are set before InitializeComponent, on the page itself.
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
            Xamarin.Forms.NavigationPage.SetHasBackButton(this, true);
            
            this.InitializeComponent();
            this.vm = employee;
            this.BindingContext = vm;
        }
        
        private async void MainMenu_Clicked(object sender, EventArgs e) {
            // If MainPage is not a MainPage, the as cast yields null and this line throws.
            await (Xamarin.Forms.Application.Current.MainPage as MainPage).Detail.Navigation.PopAsync();
        }
    }
}
