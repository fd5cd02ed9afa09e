/*
 * Builds the user profile page: it creates its own view model as binding context, turns that view
 * model's validation and network-failure events into OK alerts, and preselects the
 * security-question picker from an app-wide resource. Pressing back replaces the app's main page
 * with a new root menu instead of popping navigation.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfile : ContentPage
    {
        public UserProfile()
        {
            InitializeComponent();

            var mvm = new UserProfileViewModel();
            BindingContext = mvm;

            // UNABLE TO CONNECT TO INTERNET EXCEPTION
            mvm.DisplayNoInternetExcepitonPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            // NETWORK TIMEOUT EXCEPTION
            mvm.DisplayNetworkTimeoutExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            // EXCEPTION
            mvm.DisplayExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            // User Name
            mvm.DisplayUserNameEmptyPrompt+= () => DisplayAlert(Utils.AlertHeader, "Enter UserName", "OK");
            // Email
            mvm.DisplayInvalidEmailPrompt += () => DisplayAlert(Utils.AlertHeader, "Invalid Email", "OK");
            mvm.DisplayEmailEmptyPrompt += () => DisplayAlert(Utils.AlertHeader, "Enter Email", "OK");
            // Security Q
            mvm.DisplaySecurityQuestion += () => DisplayAlert(Utils.AlertHeader, "Please Select Security Question", "OK");
            // Security Ans
            mvm.DisplaySecurityAnswer += () => DisplayAlert(Utils.AlertHeader, "Enter Security Answer", "OK");

            // Defaults to the first question when no SecQue resource is stored; the cast requires
            // any stored value to be a boxed int.
            int selectedQuestionIndex =0;
            if (Application.Current.Resources.ContainsKey("SecQue"))
            {
               
                selectedQuestionIndex = (int)Application.Current.Resources["SecQue"];
            }
            // Runs after InitializeComponent, so the ddlSecurityQuestion picker declared in XAML
            // already exists.
            ddlSecurityQuestion.SelectedIndex = selectedQuestionIndex;
        }

        protected override bool OnBackButtonPressed()
        {
            // Whether or not a UserID resource is set, the main page becomes a fresh RootMenuPage
            // built with an empty string.
            if (Application.Current.Resources.ContainsKey("UserID"))
            {
                Application.Current.MainPage = new RootMenuPage("");
            }
            else
            {
                Application.Current.MainPage = new RootMenuPage("");
            }
            // Returning true marks the back press as handled, so the platform's default back
            // behaviour does not run.
            return true;
        }
    }
}
