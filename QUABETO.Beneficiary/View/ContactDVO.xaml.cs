/*
 * Shows a contact page whose view model reports network failures, search-input problems and empty
 * results through events, and the page turns each event into a one-button alert. The hardware back
 * button swaps the app's main page for a new root menu page instead of popping navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QUABETO.Beneficiary.ViewModels;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactDVO : ContentPage
	{
        public ContactDVO()
        {
            InitializeComponent();
            // The page creates its own view model, so each page instance has its own alert
            // subscriptions.
            var viewModel = new ContactDVOViewModel();
            BindingContext = viewModel;

            // The alert task returned by DisplayAlert is discarded, so the view model is not
            // blocked while an alert shows.
            viewModel.DisplayNoInternetExcepitonPrompt += () =>
                    DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            viewModel.DisplayNetworkTimeoutExceptionPrompt += () =>
                    DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            viewModel.DisplayExceptionPrompt += () =>
                    DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            viewModel.DisplaySearchEmptyPrompt += () =>
                    DisplayAlert(Utils.AlertHeader, "Enter Search inputs", "OK");
            viewModel.DisplaySearchLengthPrompt += () =>
                    DisplayAlert(Utils.AlertHeader, "Please enter minimum 3 letters to search", "OK");
            viewModel.DisplayNoDataPrompt += () =>
                    DisplayAlert(Utils.AlertHeader, "No data to display", "OK");
        }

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
            // Returning true marks the back press as handled, so Xamarin.Forms does not run its
            // default back navigation after the main page is replaced.
            return true;
        }
    }
}
