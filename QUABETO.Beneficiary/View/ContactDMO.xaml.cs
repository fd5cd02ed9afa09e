/*
 * Shows a page bound to a new ContactDMOViewModel and turns each of the view model's prompt events
 * into an OK alert. On the hardware back button, it replaces the app's main page with a
 * RootMenuPage instead of popping.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QUABETO.Beneficiary.ViewModels;


namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactDMO : ContentPage
    {
       

        public ContactDMO()
        {
            InitializeComponent();
            var viewmodel = new ContactDMOViewModel();
            BindingContext = viewmodel;
            // Each handler shows an alert titled Utils.AlertHeader. None of the handlers is ever
            // detached, so they live as long as the view model.
            viewmodel.DisplayNoInternetExcepitonPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            viewmodel.DisplayNetworkTimeoutExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            viewmodel.DisplayExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            viewmodel.DisplaySearchEmptyPrompt += () => DisplayAlert(Utils.AlertHeader, "Enter Search inputs","OK");
            viewmodel.DisplaySearchLengthPrompt += () => DisplayAlert(Utils.AlertHeader,"Please enter minimum 3 letters to search" , "OK");
            viewmodel.DisplayNoDataPrompt += () => DisplayAlert(Utils.AlertHeader, "No data to display","OK");
            
        }


        protected override bool OnBackButtonPressed()
        {
            if (Application.Current.Resources.ContainsKey("UserID"))
            {
                // Swapping Application.Current.MainPage discards the current navigation stack.
                Application.Current.MainPage = new RootMenuPage("");
            }
            else
            {
                Application.Current.MainPage = new RootMenuPage("");
            }
            // Returning true marks the back press as handled, so Xamarin.Forms does not also run
            // its default back navigation.
            return true;
        }
    }
}
