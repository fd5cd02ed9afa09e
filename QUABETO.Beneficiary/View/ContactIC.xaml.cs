/*
 * Page that creates its view model, binds to it, and turns the view model's prompt events into
 * one-button alerts. Pressing back replaces the app's main page with a new root menu page.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactIC : ContentPage
    {
        public ContactIC()
        {
            InitializeComponent();
            // The page creates its own view model, so each new page starts with fresh state.
            var ViewModel = new ContactICViewModel();
            BindingContext = ViewModel;

            // Each handler shows an alert and does not wait for the user to close it.
            ViewModel.DisplayNoInternetExcepitonPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            ViewModel.DisplayNetworkTimeoutExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            ViewModel.DisplayExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            ViewModel.DisplaySearchEmptyPrompt += () => DisplayAlert(Utils.AlertHeader, "Enter Search inputs", "OK");

            ViewModel.DisplaySearchLengthPrompt += () => DisplayAlert(Utils.AlertHeader, "Please enter minimum 3 letters to search", "OK");

            ViewModel.DisplayNoDataPrompt += () => DisplayAlert(Utils.AlertHeader, "No data to display", "OK");


        }

        //On clicking back button
        protected override bool OnBackButtonPressed()
        {
            if (Application.Current.Resources.ContainsKey("UserID"))
            {
                Application.Current.MainPage = new RootMenuPage("");
            }
            else
            {
                Application.Current.MainPage = new RootMenuPage("");
            }

            // Returning true stops the platform's default back navigation, so only the page swap
            // above takes effect.
            return true;
        }
    }
}
