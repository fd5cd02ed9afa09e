/*
 * Runs a page whose view model reports problems only through parameterless events, each of which
 * the constructor wires to one fixed alert. Tapping a button downloads a file named by the
 * button's caption through the platform download service, then tries to open it. Pressing back
 * replaces the app's main page with a new root menu page rather than popping the navigation stack.
 */
using System;
using Xamarin.Forms;
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MHRDownload : ContentPage
    {
        public MHRDownload()
        {
            InitializeComponent();
            // The view model is reachable only through BindingContext and the handler closures, so
            // every alert below belongs to this page's own instance.
            var vm = new MHRDownloadViewModel();
            BindingContext = vm;

            //# Network Exceptions
            vm.DisplayNoInternetExcepitonPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            vm.DisplayNetworkTimeoutExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            vm.DisplayExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");

            // Each prompt shows constant text; the view model decides when a check fails by
            // raising the matching event.
            vm.DisplaySearchEmptyPrompt += () => DisplayAlert(Utils.AlertHeader, "Enter URN No", "OK");
            vm.DisplayUrnLengthPrompt += () => DisplayAlert(Utils.AlertHeader, "URN should be 22 digit", "OK");
            vm.DisplayUrnNumericPrompt += () => DisplayAlert(Utils.AlertHeader, "URN should be integer", "OK");

            vm.DisplayMobileEmptyPrompt += () => DisplayAlert(Utils.AlertHeader, "Enter Mobile No", "OK");
            vm.DisplayMobileLengthPrompt += () => DisplayAlert(Utils.AlertHeader, "Mobile No should be 10 digit", "OK");
            vm.DisplayMobileNumericPrompt += () => DisplayAlert(Utils.AlertHeader, "Mobile No should be integer", "OK");

            vm.DisplayCaptchaEmptyPrompt += () => DisplayAlert(Utils.AlertHeader, "Enter Captcha text", "OK");
            vm.DisplayCaptchaLengthPrompt += () => DisplayAlert(Utils.AlertHeader, "Captcha text should be 4 digit", "OK");
            vm.DisplayCaptchaMismatch += () => DisplayAlert(Utils.AlertHeader, "Enter the correct captcha text", "OK");

            vm.DisplayOTPEmptyPrompt += () => DisplayAlert(Utils.AlertHeader, "Enter OTP No", "OK");
            vm.DisplayOTPLengthPrompt += () => DisplayAlert(Utils.AlertHeader, "OTP No should be 4 digit", "OK");
            vm.DisplayOTPNumericPrompt += () => DisplayAlert(Utils.AlertHeader, "OTP No should be integer", "OK");
            vm.DisplayOTPMismatch += () => DisplayAlert(Utils.AlertHeader, "Enter the correct OTP No", "OK");

            vm.DisplayUrnNotFound += () => DisplayAlert(Utils.AlertHeader, "Data not Found", "OK");
            vm.DisplayNoDataPrompt += () => DisplayAlert(Utils.AlertHeader, "No data to display", "OK");
        }
        async void Button_Clicked(object sender, EventArgs e)
        {
            // The caption doubles as the file id, so this handler must be attached to a Button
            // whose text names the file.
            var id = (sender as Button).Text;
            await DependencyService.Get<IDownload>().DownloadFile(Utils.CLSURL, id, true, "", "CLAIMS");
            // Opening runs only after the download has finished, and a false result means the file
            // could not be opened locally.
            if (!await DependencyService.Get<IDownload>().OpenFile(id))
            {
                DisplayAlert("Files", "Files not found", "ok");
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Both branches set the same page, so the outcome does not depend on whether a UserID
            // resource exists.
            if (App.Current.Resources.ContainsKey("UserID"))
            {
                App.Current.MainPage = new RootMenuPage("");
            }
            else
            {
                App.Current.MainPage = new RootMenuPage("");
            }
            // Returning true tells Xamarin.Forms the press was handled, which suppresses its
            // default back behavior.
            return true;
        }
    }
}
