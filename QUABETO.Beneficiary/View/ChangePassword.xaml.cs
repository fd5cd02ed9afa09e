/*
 * Builds the change-password page: it loads the XAML, creates one view model, attaches each of its
 * prompt events to an alert with a fixed message, and then sets that view model as the binding
 * context.
 */
namespace QUABETO.Beneficiary.View
{
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;
    using QUABETO.Beneficiary.ViewModels;

    // <summary>
    // Change password.
    // </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePassword : ContentPage
    {
        public ChangePassword()
        {
            // Creates the XAML-declared elements before any view model wiring or binding takes
            // place.
            this.InitializeComponent();
            var changePasswordViewModel = new ChangePasswordViewModel();
            // DisplayAlert returns a task that these handlers do not await, so each handler
            // returns while the alert is still showing.
            changePasswordViewModel.DisplayNoInternetExcepitonPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            };
            changePasswordViewModel.DisplayNetworkTimeoutExceptionPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            };
            changePasswordViewModel.DisplayExceptionPrompt += () =>
            {
                DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            };
            // The eight-character minimum appears only in this message text; no length is checked
            // on this page.
            changePasswordViewModel.DisplayPasswordLength += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Please Enter Your Passsword (Min 8 Character)", "OK");
            };
            changePasswordViewModel.DisplayrePasswordMismatch += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Password Does not Match", "OK");
            };
            changePasswordViewModel.DisplayPasswordNotChanged += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Password not Changed" , "OK");
            };
            changePasswordViewModel.DisplayPasswordChanged += () =>
            {
                DisplayAlert(Utils.AlertHeader, "Password Changed Sucessfully", "OK");
            };
            // Assigned last, so the page's bindings reach a view model whose events are all
            // already wired.
            BindingContext = changePasswordViewModel;
        }
    }
}
