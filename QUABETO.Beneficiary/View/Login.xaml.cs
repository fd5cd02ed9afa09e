/*
 * Code-behind for the login page: it creates a LoginViewModel as the binding context and turns
 * each of its prompt events into an alert with an OK button. The view model decides when to raise
 * a prompt; the page only picks the text, either a fixed phrase or a Utils message.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Login : ContentPage
	{
        
        public Login()
		{
           
			InitializeComponent();
            // The view model gets this page's Navigation, and every cast below assumes the context
            // is still a LoginViewModel; any other type throws InvalidCastException.
            BindingContext= new LoginViewModel(this.Navigation);
            ((LoginViewModel)BindingContext).DisplayNoInternetExcepitonPrompt+= () =>
                DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");


            ((LoginViewModel)BindingContext).DisplayNetworkTimeoutExceptionPrompt+= () =>
                DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");

            ((LoginViewModel)BindingContext).DisplayExceptionPrompt += () =>
                DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");

            ((LoginViewModel)BindingContext).DisplayUserNotFoundPrompt += () =>
                DisplayAlert(Utils.AlertHeader, "User not found", "OK");

            ((LoginViewModel)BindingContext).DisplayInvalidLoginPrompt += () =>
                DisplayAlert(Utils.AlertHeader, "Invalid Login, try again", "OK");

            ((LoginViewModel)BindingContext).DisplayUserNameAndPasswordEmptyPrompt += () =>
                DisplayAlert(Utils.AlertHeader, "Enter UserName and Password", "OK");

            ((LoginViewModel)BindingContext).DisplayUserNameEmptyPrompt += () =>
                DisplayAlert(Utils.AlertHeader, "Enter UserName", "OK");

            ((LoginViewModel)BindingContext).DisplayPasswordEmptyPrompt += () =>
                       DisplayAlert(Utils.AlertHeader, "Enter Password", "OK");



        }
    }
}
