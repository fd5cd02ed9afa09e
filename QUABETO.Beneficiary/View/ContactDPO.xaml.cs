/*
 * Shows a contact page backed by a view model that it creates and sets as the binding context.
 * Each of the view model's prompt events is turned into an alert with the shared header and an OK
 * button. Pressing back replaces the whole main page with a new root menu page instead of popping
 * this one.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactDPO : ContentPage
    {
        public ContactDPO()
        {
            InitializeComponent();
            ContactDPOViewModel ViewModel = new ContactDPOViewModel();
            BindingContext = ViewModel;
            ViewModel.DisplayNoInternetExcepitonPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            ViewModel.DisplayNetworkTimeoutExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            ViewModel.DisplayExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            ViewModel.DisplaySearchEmptyPrompt += () => DisplayAlert(Utils.AlertHeader, "Enter Search inputs", "OK");
            ViewModel.DisplaySearchLengthPrompt += () => DisplayAlert(Utils.AlertHeader, "Please enter minimum 3 letters to search", "OK");
            ViewModel.DisplayNoDataPrompt += () => DisplayAlert(Utils.AlertHeader, "No data to display", "OK");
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
            

            // Returning true marks the back press as handled, so the platform's own back handling
            // does not also run.
            return true;

        }
    }
}
