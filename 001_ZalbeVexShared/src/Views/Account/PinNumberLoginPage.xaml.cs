/*
 * Runs a four-digit PIN login screen in which one entry field collects the digits and four Pin
 * elements change colour as each digit arrives. Once four digits are entered, the PIN is checked
 * with the credentials service. A match replaces the app's root page with the home page. A
 * mismatch resets the colours and the field and then shows an alert. Choosing "forgot PIN" deletes
 * the stored PIN and returns to the login page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Account
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinNumberLoginPage : BasePage
	{
        public PinNumberLoginPage ()
		{
			InitializeComponent ();
            HideApplyNow();
            PinEntry.TextChanged += PinEntry_TextChanged;
        }

        public  void PinEntryTapped(object sender, EventArgs e)
        {
            var entry = this.PinEntry;
            entry.Focus();
        }

        private async void PinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each length colours the slot just filled and turns the next slot white. For example,
            // length 2 colours Pin2 and whitens Pin3. Lengths above 4 match no branch.
            var length = PinEntry.Text.Length;
            if (PinEntry.Text.Length == 0) Pin1.TextColor = Color.White;
            else if (PinEntry.Text.Length == 1)
            {
                Pin1.TextColor = Color.FromHex("#123E57");
                Pin2.TextColor = Color.White;
            }
            else if (PinEntry.Text.Length == 2)
            {
                Pin2.TextColor = Color.FromHex("#123E57");
                Pin3.TextColor = Color.White;
            }
            else if (PinEntry.Text.Length == 3)
            {
                Pin3.TextColor = Color.FromHex("#123E57");
                Pin4.TextColor = Color.White;
            }
            else if (PinEntry.Text.Length == 4)
            {
                Pin4.TextColor = Color.FromHex("#123E57");
                PinEntry.Unfocus();
                await Task.Delay(300);
                SubmitPin(PinEntry.Text);
            }

        }

        public async void SubmitPin(string pin)
        {
            MarkPageBusy();
            if(App.CredentialsService.DoPinExist(pin))
            {
                Application.Current.MainPage=new MainPage(new HomePage());
            }
            else
            {
                Pin1.TextColor = Color.White;
                Pin2.TextColor = Color.White;
                Pin3.TextColor = Color.White;
                Pin4.TextColor = Color.White;
                // Clearing the text raises TextChanged again with length 0, which whitens Pin1
                // once more.
                PinEntry.Text = "";
                await DisplayAlert("Incorrect Pin!", "You have entered a incorrect Pin number.", "Ok");
            }
            MarkPageFree();
        }

        public void ForgotPinTapped(object sender, EventArgs e)
        {
            App.CredentialsService.DeletePin();
            Application.Current.MainPage = new NavigationPage(new LoginPage());
        }
    }
}
