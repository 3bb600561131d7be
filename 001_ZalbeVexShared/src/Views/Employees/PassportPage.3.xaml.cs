using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Employees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PassportPage : BasePage
    {
    }// class ..
}// namespace ..
