/*
 * Xamarin.Forms page that creates its view model, makes it the binding context, and shows each of
 * the view model's prompt events as an alert with a fixed message. A back press replaces the app's
 * main page with a new root menu page.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class MultipleSpeciality : ContentPage
    {
        public MultipleSpeciality()
        {
            InitializeComponent();
            var multiplespecialityviewmodel = new MultipleSpecialityViewModel();
            BindingContext = multiplespecialityviewmodel;
            // Each handler starts DisplayAlert without awaiting it, so it returns at once while
            // the alert is still on screen.
            multiplespecialityviewmodel.DisplayNoInternetExcepitonPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            };
            multiplespecialityviewmodel.DisplayNetworkTimeoutExceptionPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            };
            multiplespecialityviewmodel.DisplayExceptionPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            };
            multiplespecialityviewmodel.DisplaySearchEmptyPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter Search inputs", "OK");
            };
            multiplespecialityviewmodel.DisplaySearchLengthPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Please enter minimum 3 letters to search", "OK");
            };
            multiplespecialityviewmodel.DisplayNoDataPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "No data to display", "OK");
            };
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the default back navigation is
        /// skipped.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Both branches build the same page, so the outcome does not depend on whether a
            // "UserID" resource exists.
            if (Application.Current.Resources.ContainsKey("UserID"))
            {
                Application.Current.MainPage = new RootMenuPage("");
            }
            else
            {
                Application.Current.MainPage = new RootMenuPage("");
            }

            return true;
        }
    }
}
