/*
 * Runs a password-recovery page whose input, validation and server calls live in a view model
 * created here and set as its binding context. The view model reports each outcome by raising a
 * parameterless event: connection and timeout errors, a missing or malformed mobile number or
 * email, an unselected security question or empty answer, password length or mismatch, and whether
 * the password changed. The page answers each event with an alert under the shared header. The
 * hardware back button swaps the app's main page for a fresh root menu page instead of popping
 * navigation.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgetPassword : ContentPage
    {
        public ForgetPassword()
        {
            InitializeComponent();

            var ForgetViewModel = new ForgetPasswordViewModel();
            // The context is set after InitializeComponent, so bindings declared in the XAML
            // resolve against this view model.
            BindingContext = ForgetViewModel;

            // Handlers are attached once in the constructor and capture only this page, so every
            // raise of an event shows one alert. DisplayAlert is not awaited, so the handler
            // returns before the user dismisses the alert.
            ForgetViewModel.DisplayNoInternetExcepitonPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            };
            ForgetViewModel.DisplayNetworkTimeoutExceptionPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            };
            ForgetViewModel.DisplayExceptionPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            };
            ForgetViewModel.DisplayMobileNoEmptyPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter Mobile No", "OK");
            };
            ForgetViewModel.DisplayMobileNoLengthPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Mobile Number should be 10 digit", "OK");
            };
            ForgetViewModel.DisplayMobileNoNumericPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Mobile Number should be Integer", "OK");
            };
            ForgetViewModel.DisplaySecurityAnswer += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter Security Answer", "OK");
            };
            ForgetViewModel.DisplayInvalidEmailPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Invalid Email", "OK");
            };
            ForgetViewModel.DisplayEmailEmptyPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter Email", "OK");
            };

            ForgetViewModel.DisplaySecurityQuestion += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Please Select Security Question", "OK");
            };
            ForgetViewModel.DisplayPasswordMismatch += () =>
            {
                DisplayAlert(Utils.AlertHeader, "The Credintials are mismatching. Please provide the correct information.", "OK");
            };
            ForgetViewModel.DisplayPasswordLength += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Please Enter Your Passsword (Min 8 Character)", "OK");
            };
            ForgetViewModel.DisplayrePasswordMismatch += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Password Does not Match", "OK");
            };
            ForgetViewModel.DisplayPasswordNotChanged += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Password not Changed", "OK");
            };
            ForgetViewModel.DisplayPasswordChanged += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Password Changed Sucessfully", "OK");
            };
        }
        protected override bool OnBackButtonPressed()
        {
            if (Application.Current.Resources.ContainsKey("UserID"))
            {
                // Assigning MainPage replaces the whole current page tree, so this page is dropped
                // rather than popped.
                Application.Current.MainPage = new RootMenuPage("");
            }
            else
            {
                Application.Current.MainPage = new RootMenuPage("");
            }
            // Returning true marks the press as handled, so Xamarin.Forms does not also run its
            // default back navigation.
            return true;
        }
    }
}
