using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Employees
{
    public partial class PassportPage : BasePage
    {
    }// class ..
}// namespace ..
