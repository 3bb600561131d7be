// Another app's passport page: it repeats PassportPage.xaml.cs (same ctor and handlers) and is
// left out of the build because it needs types that exist nowhere in this code base.
using ZalbeVex.Shared.Business.Employees;
using ZalbeVex.Shared.Domain.Models;
using ZalbeVex.Shared.Domain.Models.Employees;
using ZalbeVex.Shared.Domain.Requests.Employees;
using ZalbeVex.Shared.Domain.Responses;
using ZalbeVex.Shared.Domain.Settings;
using ZalbeVex.Shared.Helper;
using ZalbeVex.Shared.Helper.CustomControls;
using ZalbeVex.Shared.Helper.FontAwesome;
using ZalbeVex.Shared.ViewModels.Employees;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVex.Shared.Views.Employees
{
    public partial class PassportPage : BasePage
    {
        private readonly ListsViewModel listsViewModel;
        /// <summary>
        /// The one view model that this page reads passport data and picker lists from and sends
        /// new entries to.
        /// </summary>
        private readonly PassportViewModel _viewModel;

        /// <summary>
        /// InitializeComponent must run first because FillList reads the controls it creates, and
        /// _viewModel must exist before FillList reads it.
        /// </summary>
        public PassportPage()
        {
            InitializeComponent();

            listsViewModel = new ListsViewModel();
            _viewModel = new PassportViewModel();

            FillList();
        }

        /// <summary>
        /// Reloads the page from _viewModel: it shows the list and updates the summary when there
        /// are entries, hides the add button when there are none, and refills the three pickers.
        /// The handlers call it again after each save or cancel.
        /// </summary>
        private void FillList()
        {
            // Reads back what the CodesList control already holds; the as cast yields null if that
            // is not a List<ModelLookupTypeResult>.
            var Lists = CodesList.ItemsSource as List<ModelLookupTypeResult>;

            var Data = _viewModel.Passport;
            if (Data != null && Data.Count > 0)
            {
                PassportListView.ItemsSource = Data;
                SummaryWorker.UpdatePassport(Data.FirstOrDefault().Type, Data.FirstOrDefault().PassportDetails, Lists);
            }
            else
            {
                AddPassportVisaButton.IsVisible = false;
            }

            // Each assignment sets ItemsSource and keeps the same list in a local; ToList gives
            // each picker its own new list.
            var ccList = PassportPicker.ItemsSource = _viewModel.CivilStatus.ToList();
            var countryPickerData = CountryPicker.ItemsSource = _viewModel.Countries.ToList();
            var typePickerData = TypePicker.ItemsSource = _viewModel.Types.ToList();
        }

        /// <summary>
        /// Clears the shown entries, opens the edit stack and builds the inputs through
        /// AddEntities; any exception from AddEntities is discarded and the edit stack stays
        /// visible.
        /// </summary>
        private void AddPassportVisa_Clicked(object sender, EventArgs e)
        {
            DataStack.Children.Clear();
            EditPassportStack.IsVisible = true;

            try
            {
                AddEntities();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The outer try catches everything, so no exception leaves this async void handler.
        /// </summary>
        async void SavePassport_Clicked(object sender, EventArgs e)
        {
            bool IsError = false;
            // AssertPassport reports problems through IsError; when it is true the handler returns
            // before asking for confirmation.
            UiUtils.AssertPassport(FromDatePicker, ToDatePicker, PassportPicker, passportEntry, out IsError);
            if (IsError)
                return;

            try
            {
                if (await ConfirmMessage(SaveTitle, ConfirmSaveBody, OptionYes))
                {
                    try
                    {
                        ActivityIndicatorHelper.Start();
                        // The save stack is hidden while the request runs, and the finally block
                        // shows it again whatever happens.
                        SavePassportStack.IsVisible = false;

                        // PassportID is always 0 here; E_Passport takes the picker's
                        // SelectedIndex, which is -1 when nothing is selected.
                        var Response = _viewModel.PassportAdd(new DataPassportItem()
                        {
                            PassportID = 0,
                            PassportNumber = passportEntry.Text,
                            PassportIssueDate = FromDatePicker.Date,
                            PassportExpiryDate = ToDatePicker.Date,
                            E_Passport = PassportPicker.SelectedIndex
                        });

                        // Only an Exceptional error type shows an alert; any other response
                        // reloads the list as a success.
                        if (Response.ErrorType == (int)ErrorTypeDomain.Exceptional)
                            await DisplayAlert(ErrorTitle, Response.ErrorMessage, OptionOk);
                        else
                        {
                            DataStack.Children.Clear();

                            var Data = _viewModel.Passport;
                            if (Data != null && Data.Count > 0)
                            {
                                PassportListView.ItemsSource = Data;
                                AddPassportVisaButton.IsVisible = false;
                            }
                            else
                            {
                                AddPassportVisaButton.IsVisible = true;
                            }
                        }
                    }
                    catch { }
                    finally
                    {
                        // Runs after success, error or exception: it closes the editor, reloads
                        // through FillList and stops the indicator that Start began.
                        EditPassportStack.IsVisible = false;
                        SavePassportStack.IsVisible = true;

                        FillList();
                        ActivityIndicatorHelper.Stop();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Closes the editor without saving and reloads, so the list matches the view model.
        /// </summary>
        private void CancelPassport_Clicked(object sender, EventArgs e)
        {
            EditPassportStack.IsVisible = false;
            FillList();
        }

        /// <summary>
        /// Follows SavePassport_Clicked step by step, but checks the visa dates and pickers and
        /// sends the type, country and visa dates in a DataPassportItem.
        /// </summary>
        async void SaveVisa_Clicked(object sender, EventArgs e)
        {
            bool IsError = false;
            UiUtils.AssertVisa(VisaFromDatePicker, VisaToDatePicker, TypePicker, CountryPicker, out IsError);
            if (IsError)
                return;

            try
            {
                if (await ConfirmMessage(SaveTitle, ConfirmSaveBody, OptionYes))
                {
                    try
                    {
                        ActivityIndicatorHelper.Start();
                        SavePassportStack.IsVisible = false;

                        // Type and CountryID are picker indexes, not values read from the selected
                        // items.
                        var Response = _viewModel.PassportAdd(new DataPassportItem()
                        {
                            PassportID = 0,
                            Type = TypePicker.SelectedIndex,
                            CountryID = CountryPicker.SelectedIndex,
                            PassportIssueDate = VisaFromDatePicker.Date,
                            PassportExpiryDate = VisaToDatePicker.Date
                        });

                        if (Response.ErrorType == (int)ErrorTypeDomain.Exceptional)
                            await DisplayAlert(ErrorTitle, Response.ErrorMessage, OptionOk);
                        else
                        {
                            DataStack.Children.Clear();

                            var Data = _viewModel.Passport;
                            if (Data != null && Data.Count > 0)
                            {
                                PassportListView.ItemsSource = Data;
                                AddPassportVisaButton.IsVisible = false;
                            }
                            else
                            {
                                AddPassportVisaButton.IsVisible = true;
                            }
                        }

                    }
                    catch { }
                    finally
                    {
                        // Closes both visa stacks and shows the passport save stack again before
                        // reloading.
                        SaveVisaStack.IsVisible = false;
                        EditVisaStack.IsVisible = false;
                        SavePassportStack.IsVisible = true;

                        FillList();
                        ActivityIndicatorHelper.Stop();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Hides the visa stacks and reloads from the view model; anything typed is not saved.
        /// </summary>
        private void CancelVisa_Clicked(object sender, EventArgs e)
        {
            SaveVisaStack.IsVisible = false;
            EditVisaStack.IsVisible = false;
            FillList();
        }
    }
}
