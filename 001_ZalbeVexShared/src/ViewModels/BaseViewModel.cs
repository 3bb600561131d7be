/*
 * Base for view models, holding a busy flag, paging state and a PropertyChanged event that
 * subclasses raise through OnPropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ZalbeVex.Shared.ViewModels;
using Portal.Gateways.Users.Core.Models;
using Portal.Shared.Core.Models;

namespace ZalbeVex.Shared.ViewModels
{
	public class BaseViewModel : INotifyPropertyChanged
	{
        /// <summary>
        /// Starts true, so a new view model reads as busy until code clears it.
        /// </summary>
        public bool IsBusy { get; set; } = true;

        public int PageNumber { get; set; }
        public bool HasNext { get; set; }
        public bool HasPrevious { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

	}
}
