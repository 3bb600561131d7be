/*
 * Builds a fixed list of profile menu entries, each pairing a display title with the page type to
 * open, and exposes it as an observable collection a view can bind to; change notification is
 * wired in, and the list is filled once in the constructor.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ZalbeVex.Shared.Views.Employees;

namespace ZalbeVex.Shared.Views
{
    class MyProfileViewModel : INotifyPropertyChanged
    {

        public ObservableCollection<MainPageMenuItem> MyProfileItems { get; set; }

        public MyProfileViewModel()
        {
            // Entries keep this array order, which is the order a bound list displays them.
            MyProfileItems = new ObservableCollection<MainPageMenuItem>(new[]
            {
                new MainPageMenuItem { Id=0, Title = "Personal Information", TargetType = typeof(PersonalInfoPage) },
                new MainPageMenuItem { Id=1, Title = "Organization", TargetType = typeof(OrganizationPage) },
                new MainPageMenuItem { Id=2, Title = "Project Assignation", TargetType = typeof(ProjectAssignationPage) },
                new MainPageMenuItem { Id=3, Title = "Address", TargetType = typeof(AddressPage) },
                new MainPageMenuItem { Id=4, Title = "Contact", TargetType = typeof(ContactsPage) },
                new MainPageMenuItem { Id=4, Title = "Education", TargetType = typeof(EducationPage) },
                new MainPageMenuItem { Id=4, Title = "Experience", TargetType = typeof(ExperiencePage) },
                new MainPageMenuItem { Id=4, Title = "Identity", TargetType = typeof(IdentityTabPage) },
            });

        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name when no argument is passed.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers the event is null, so invoking it would throw a
            // NullReferenceException.
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
