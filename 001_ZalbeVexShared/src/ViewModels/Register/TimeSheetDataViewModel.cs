/*
 * Holds timesheet summary rows and an observable code table; neither property raises change
 * notifications itself.
 */
using System.Collections.ObjectModel;
using Portal.Shared.Core.Models;

namespace ZalbeVex.Shared.ViewModels.Register
{
    public class TimeSheetDataViewModel : BaseViewModel
    {
        public ObservableCollection<TimeSheetExtension> TimeSheet { get; set; }
        public ObservableCollection<Code> Codes { get; set; }
    }
}
