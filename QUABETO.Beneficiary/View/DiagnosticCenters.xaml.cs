/*
 * Code-behind for a page that creates its own view model, binds the XAML to it, and turns each of
 * the view model's prompt events into a one-button alert. Pressing back swaps the app's main page
 * for a new root menu page instead of popping navigation.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiagnosticCenters : ContentPage
    {
        public DiagnosticCenters()
        {
            InitializeComponent();
            // Setting it as the binding context lets the XAML bindings resolve against this
            // instance.
            var viewModel = new DiagnosticCentersViewModel();
            BindingContext = viewModel;

            // Each handler only shows a fixed message.
            viewModel.DisplayNoInternetExcepitonPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            viewModel.DisplayNetworkTimeoutExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            viewModel.DisplayExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            viewModel.DisplaySearchEmptyPrompt += () => DisplayAlert(Utils.AlertHeader, "Enter Search inputs", "OK");
            viewModel.DisplaySearchLengthPrompt += () => DisplayAlert(Utils.AlertHeader, "Please enter minimum 3 letters to search", "OK");
            viewModel.DisplayNoDataPrompt += () => DisplayAlert(Utils.AlertHeader, "No data to display", "OK");
        }

        protected override bool OnBackButtonPressed()
        {
            if (App.Current.Resources.ContainsKey("UserID"))
            {
                App.Current.MainPage = new RootMenuPage("");
            }
            else
            {
                App.Current.MainPage = new RootMenuPage("");
            }
            // Returning true marks the press as handled, so default back navigation does not run.
            return true;
        }
    }
}
