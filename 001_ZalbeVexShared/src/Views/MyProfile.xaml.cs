/*
 * Shows the signed-in employee's profile with a list of detail entries and a profile picture that
 * can be replaced. Selecting an entry fetches the employee's details and the reporting manager's
 * name into a PersonViewModel, builds the entry's target page around it and pushes that page on
 * the main page's detail navigation. The photo button takes a picture or picks one from the
 * gallery and opens ImageCropPage with the file and Refresh. Refresh acts only when
 * App.CroppedImage holds an image: it uploads it, reloads the user data, clears the image cache
 * and shows App.ProfileImage.
 */
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using ZalbeVex.Shared.Managers;
using ZalbeVex.Shared.ViewModels;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfile : BasePage
    {
        private IEmployeesManager _employeesManager;
        private ICodesManager _codesManager;

        /// <summary>
        /// Public handle on the XAML list so other code can reach it.
        /// </summary>
        public ListView ListView;
        public MyProfile()
        {

            InitializeComponent();

            BackgroundColor = Color.Transparent;
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, true);

            _employeesManager = Helper.ServiceLocator.Resolve<IEmployeesManager>();
            _codesManager = Helper.ServiceLocator.Resolve<ICodesManager>();

            BindingContext = new MyProfileViewModel();

            ListView = MyProfileItemsListView;
            MyProfileItemsListView.ItemSelected += OnDetailTapped;
            HideApplyNow();
        }


        private async void OnDetailTapped(object sender, SelectedItemChangedEventArgs e)
        {
            MarkPageBusy();

                // Details are fetched before the selected item is checked, so this call runs on
                // every selection event.
                EmployeesViewModel model = await _employeesManager.GetEmployeesDetails(App.ReportingManager, App.UserId);

                var item = e.SelectedItem as MainPageMenuItem;
                if (item == null)
                    return;

                PersonViewModel vm = new PersonViewModel();
                vm.BaseEmployee = model.Employee;

                vm.Codes = model.Codes;

                // The manager is looked up by the id kept in the employee's organization record,
                // and the name is built with one space, e.g. "Ana" and "Ruiz" give "Ana Ruiz".
                BaseEmployee Employees = await _employeesManager.GetEmployeesById(model.Employee.EmployeesOrganization.ReportingManager);

                string ReportingManager = Employees.FirstName + " " + Employees.LastName;

                vm.Manager = ReportingManager;

                // TargetType needs a constructor that accepts a PersonViewModel, or CreateInstance
                // throws.
                var page = (Page)Activator.CreateInstance(item.TargetType, vm);
            await ((MainPage)Application.Current.MainPage).Detail.Navigation.PushAsync(page);
                page.BindingContext = vm;
            
            // Clearing the selection lets the same entry be tapped again, since ItemSelected fires
            // only when the selection changes.
            MyProfileItemsListView.SelectedItem = null;
            MarkPageFree();
        }
            async void MainMenu_Clicked(object sender, EventArgs e)
        {
            // Replaces the whole main page, so the current navigation stack is dropped.
            Application.Current.MainPage = new MainPage(new HomePage());
        }

        async void Refresh()
        {
            try
            {

                if (App.CroppedImage != null)
                {
                    MarkPageBusy();
                    // Sends the cropped bytes as a JPEG labelled "Profile Picture" for the current
                    // user.
                    await _employeesManager.UploadFiles(App.CroppedImage, "Profile Picture", "image/jpeg", App.UserId);
                    // The user's data is loaded again for the picture's URL (a first upload makes
                    // one); a later upload keeps it, so every cache layer must be cleared for the
                    // new picture to appear.
                    await new Helper.HomePageHelper().LoadUserData(App.UserId);
                    await CachedImage.InvalidateCache(App.ProfileImage, CacheType.All, true);
                    ProfileImage.Source = App.ProfileImage;
                    // Cleared so a later Refresh does not upload the same image again.
                    App.CroppedImage = null;
                    MarkPageFree();
                }
            }
            catch (Exception ex)
            {
                // Any failure in the upload chain releases the busy state and shows the exception
                // text.
                MarkPageFree();
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }


        async void Add_Clicked(System.Object sender, System.EventArgs e)
        {
            // The sheet returns the tapped button's text, so the checks below must match these
            // strings exactly; Cancel or dismissal matches neither.
            var action = await DisplayActionSheet(
                            title: "Change Photo",
                            cancel: "Cancel",
                            destruction: null,
                            "Take Photo", "Pick From Gallery");

            if (action == "Take Photo")
            {
                // The camera must exist and support capture.
                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    await DisplayAlert("No Camera", "EVRALIX Portal Needs Permission to Access Camera", "OK");
                    return;
                }

                // Front camera, JPEG quality 75, longer side capped at 2000 px; CustomPhotoSize
                // takes effect only with PhotoSize.Custom.
                var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                {
                    Directory = "Test",
                    SaveToAlbum = true,
                    CompressionQuality = 75,
                    CustomPhotoSize = 50,
                    PhotoSize = PhotoSize.MaxWidthHeight,
                    MaxWidthHeight = 2000,
                    DefaultCamera = CameraDevice.Front,
                    AllowCropping = true

                });

                // A null file means the user left the camera without a photo.
                if (file == null)
                    return;

                await Navigation.PushModalAsync(new ImageCropPage(file, Refresh));

            }


            else if (action == "Pick From Gallery")
            {
                if (!CrossMedia.Current.IsPickPhotoSupported)
                {
                    await DisplayAlert("Photos Not Supported", "EVRALIX Portal Needs Permission to Access Gallery", "OK");
                    return;
                }
                // The picked photo is scaled down to the plugin's Medium size.
                var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                {
                    PhotoSize = PhotoSize.Medium
                });


                if (file == null)
                    return;

                await Navigation.PushModalAsync(new ImageCropPage(file, Refresh));

            }
        }
    }
}
