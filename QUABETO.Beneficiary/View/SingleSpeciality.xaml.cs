/*
 * Builds a page whose view model reports errors and search problems through parameterless events,
 * each of which this page turns into an OK alert under a shared header. Pressing back replaces the
 * whole main page with a new root menu page instead of popping navigation.
 */
using QUABETO.MOBILE_COMMON;
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SingleSpeciality : ContentPage
	{
        public SingleSpeciality()
		{
			InitializeComponent();

            // The view model is created before its events are subscribed, so a prompt raised
            // inside its constructor would show no alert.
            var viewModel = new SingleSpecialityViewModel();
            BindingContext = viewModel;
            viewModel.DisplayNoInternetExcepitonPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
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
            // Returning true tells Xamarin.Forms the back press is handled, so the platform's
            // default back action does not run.
            return true;

        }
    }
}
