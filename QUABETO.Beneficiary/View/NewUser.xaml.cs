/*
 * Registration page code-behind that creates its view model, makes it the binding context, and
 * turns the view model's events into alert dialogs. The view model decides when a prompt is needed
 * by raising a parameterless event, and the page only supplies the message text. Each handler
 * shows a single alert under the shared header with an "OK" button. Two keyboard shortcuts are
 * wired up as well: finishing the user name moves focus to the mobile number, and finishing the
 * OTP runs verification.
 */
using System;
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewUser : ContentPage
    {
        public NewUser()
        {
            InitializeComponent();
            // A fresh view model is created for each page instance and set as the binding context
            // before any events are wired, so XAML bindings resolve against this same instance.
            NewUserViewModel vm = new NewUserViewModel();
            BindingContext = vm;

            // The three connection and exception prompts take their text from Utils, while the
            // prompts that follow use literal strings.
            vm.DisplayNoInternetExcepitonPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            };

            vm.DisplayNetworkTimeoutExceptionPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            };

            vm.DisplayExceptionPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            };


            // These handlers show the OTP and field-validation prompts; the view model's checks
            // decide which one fires.
            vm.DisplayInvalidOtpPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Invalid OTP, try again", "OK");
            };

            vm.DisplayUserNameAndMobileNoEmptyPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter UserName and MobileNo", "OK");
            };

            vm.DisplayUserIdEmptyPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter UserId", "OK");
            };

            vm.DisplayUserNameEmptyPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter UserName", "OK");
            };

            vm.DisplayMobileNoEmptyPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter Mobile No", "OK");
            };

            vm.DisplayMobileNoLengthPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Mobile Number should be 10 digit", "OK");
            };

            vm.DisplayMobileNoNumericPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Mobile Number should be Integer", "OK");
            };

            vm.DisplayVerifyOtpEmptyPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter Verify OTP", "OK");
            };

            vm.DisplayPasswordEmptyPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter Password", "OK");
            };

            vm.DisplayInvalidEmailPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Invalid Email", "OK");
            };

            vm.DisplayEmailEmptyPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter Email", "OK");
            };

            vm.DisplaySecurityQuestion += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Please Select Security Question", "OK");
            };

            vm.DisplaySecurityAnswer += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Enter Security Answer", "OK");
            };

            vm.DisplayPasswordLength += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Please Enter Your Passsword (Min 8 Character)", "OK");
            };

            vm.DisplayrePasswordMismatch += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Password Does not Match", "OK");
            };

            // Success and the duplicate-user case are also reported only as alerts, with no
            // navigation from this page.
            vm.DisplayRegisteredSucessfully += () =>
            {
                DisplayAlert(Utils.AlertHeader, "User Created Sucessfully", "OK");
            };

            vm.DisplayUserAlready += () =>
            {
                DisplayAlert(Utils.AlertHeader, "User Already Exits. Change Mobile No", "OK");
            };

            // Pressing Return in the user name entry moves the cursor to the mobile number entry.
            this.txtUserName.Completed += (Object sender, EventArgs e) =>
            {
                this.txtMobileNo.Focus();
            };

            // Completing the OTP entry runs the verify command directly, passing null as its
            // parameter.
            this.txtVerityOtp.Completed += (Object sender, EventArgs e) =>
            {
                vm.VerifyOtpCommand.Execute(null);
            };
        }
    }
}
