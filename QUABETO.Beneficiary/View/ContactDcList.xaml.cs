/*
 * Shows a contact list page whose view model is created and bound here; the view model signals
 * problems through events, each of which this page turns into an alert dialog. Pressing back swaps
 * the app's main page for a new RootMenuPage.
 */
namespace QUABETO.Beneficiary.View
{
    using QUABETO.Beneficiary.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactDcList : ContentPage
    {
        public ContactDcList()
        {

            // Builds the controls declared in XAML before the binding context is set.
            this.InitializeComponent();
            ContactDcListViewModel context = new ContactDcListViewModel();
            BindingContext = context;
            // Each handler shows a fixed alert under the shared header without awaiting it, so the
            // view model keeps running.
            context.DisplayNoInternetExcepitonPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            context.DisplayNetworkTimeoutExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            context.DisplayExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            context.DisplaySearchEmptyPrompt += () => DisplayAlert(Utils.AlertHeader, "Enter Search inputs", "OK");
            context.DisplaySearchLengthPrompt += () => DisplayAlert(Utils.AlertHeader, "Please enter minimum 3 letters to search", "OK");
            context.DisplayNoDataPrompt += () => DisplayAlert(Utils.AlertHeader, "No data to display", "OK");
        }

        protected override bool OnBackButtonPressed()
        {
            if (Xamarin.Forms.Application.Current.Resources.ContainsKey("UserID"))
            {
                Xamarin.Forms.Application.Current.MainPage = new RootMenuPage("");
            }
            else
            {
                Xamarin.Forms.Application.Current.MainPage = new RootMenuPage("");
            }
            // Returning true marks the back press as handled, so the default navigation does not
            // also run.
            return true;
        }

    }
}
