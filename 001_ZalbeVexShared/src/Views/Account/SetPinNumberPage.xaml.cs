/*
 * Code-behind for a page where the user enters a four-character PIN twice; on a match it stores
 * the PIN through App.CredentialsService and replaces the main page with the home page.
 */
using ZalbeVex.Shared.Helper;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetPinNumberPage : BasePage
    {
        public SetPinNumberPage()
        {
            InitializeComponent();
            HideApplyNow();
        }

        public void OnSetPinClicked(object sender, System.EventArgs e)
        {
            MarkPageBusy();
            string pin = Pin.Text;
            string confirmPin = ConfirmPin.Text;

            // Null entries get the required-fields message, while empty strings pass here and fail
            // the length check instead.
            if (pin != null && confirmPin != null)
            {
                PinError.Text = "";
                // Only length is tested here, and the entries are then compared as plain strings.
                if (pin.Length != 4 || confirmPin.Length != 4)
                {
                    PinError.Text = "Enter a 4 digit Pin";
                }
                else
                {
                    PinError.Text = "";
                    if (pin != confirmPin)
                    {
                        PinError.Text = "Both Pins doesn't match";
                    }
                    else
                    {
                        PinError.Text = "";
                        App.CredentialsService.SavePin(pin);
                        Application.Current.MainPage = new MainPage(new HomePage());
                    }
                }
            }
            else
            {
                PinError.Text = "Enter Required Fields";
            }
            // Reached on every branch, including after MainPage has been swapped.
            MarkPageFree();
        }
        
    }
}
