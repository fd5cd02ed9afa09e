/*
 * Shows a member search page whose view model gets this page's Navigation and serves as its
 * binding context. The view model reports connection failures, timeouts, errors, bad search input
 * and empty results by raising events, and the page turns each event into an OK alert. Pressing
 * back replaces the application's main page with a new root menu instead of going back.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MemberSearch : ContentPage
    {
        public MemberSearch()
        {
            InitializeComponent();
            // The view model is given this page's Navigation, so it can move between pages without
            // holding a reference to the page.
            MemberSearchViewModel mem = new MemberSearchViewModel(Navigation);
            BindingContext = mem;
            // Each handler starts the alert without awaiting it, so the handler returns before the
            // user dismisses the alert.
            mem.DisplayNoInternetExcepitonPrompt += delegate ()
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            };

            mem.DisplayNetworkTimeoutExceptionPrompt += delegate ()
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            };

            mem.DisplayExceptionPrompt += delegate ()
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            };
            mem.DisplaySearchEmptyPrompt += delegate ()
            {
                // The input-check and not-found messages are written out here, while the
                // connection, timeout and error texts come from Utils.
                DisplayAlert(Utils.AlertHeader, "Enter Search inputs", "OK");
            };
            mem.DisplayUrnLengthPrompt += delegate ()
            {
                DisplayAlert(Utils.AlertHeader, "URN should be 22 digit", "OK");
            };
            mem.DisplayUrnNumericPrompt += delegate ()
            {
                DisplayAlert(Utils.AlertHeader, "URN should be Integer", "OK");
            };
            mem.DisplayMobileNoLengthPrompt += delegate ()
            {
                DisplayAlert(Utils.AlertHeader, "Mobile Number should be 10 digit", "OK");
            };
            mem.DisplayMobileNoNumericPrompt += delegate ()
            {
                DisplayAlert(Utils.AlertHeader, "Mobile Number should be Integer", "OK");
            };
            mem.DisplayUrnNotFound += delegate ()
            {
                DisplayAlert(Utils.AlertHeader, "Data not Found", "OK");
            };
            mem.DisplayNoDataPrompt += delegate ()
            {
                DisplayAlert(Utils.AlertHeader, "No data to display", "OK");
            };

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

            // Returning true marks the back press as handled, so the default back navigation does
            // not also run.
            return true;
        }
       
    }

}
