/*
 * Holds the login form's user name and password and handles the page's actions. Those actions are
 * field checks on submit, clearing the fields, and pushing the forgot-password or new-user pages
 * onto the supplied navigation stack. Constructing this view model calls isUserExists, which posts
 * to the main thread a swap of Application.Current.MainPage to a RootMenuPage built with an empty
 * string, so creating it moves the app to the menu page. The Display actions are how the page
 * shows messages.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Plugin.Connectivity;
using QUABETO.Beneficiary.View;
using Xamarin.Forms;
using QUABETO.Beneficiary.Model;

namespace QUABETO.Beneficiary.ViewModels
{
    public class LoginViewModel : INotifyPropertyChanged
    {
        #region Events

        /// <summary>
        /// The page must assign each of these before they are needed, because every call site
        /// invokes them directly with no null check.
        /// </summary>
        public Action DisplayNoInternetExcepitonPrompt;
        public Action DisplayNetworkTimeoutExceptionPrompt;
        public Action DisplayExceptionPrompt;
        public Action DisplayUserNotFoundPrompt;
        public Action DisplayInvalidLoginPrompt;
        public Action DisplayUserNameAndPasswordEmptyPrompt;
        public Action DisplayUserNameEmptyPrompt;
        public Action DisplayPasswordEmptyPrompt;

        #endregion

        #region Fields
        private string _username;
        private string _password;
        private bool _isBusy;
        #endregion

        #region Properties
        #region Public

        public INavigation Navigation { get; set; }
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public string UserName
        {
            get { return _username; }
            set { _username = value; PropertyChanged(this, new PropertyChangedEventArgs("UserName")); }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; PropertyChanged(this, new PropertyChangedEventArgs("Password")); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; PropertyChanged(this, new PropertyChangedEventArgs("IsBusy")); }
        }

        public ICommand SubmitCommand { get; protected set; }

        public ICommand ResetCommand { get; protected set; }

        public ICommand ForgetPasswordCommand { get; protected set; }

        public ICommand NewUserCommand { get; protected set; }


        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Navigation is stored before isUserExists runs. The page replacement that isUserExists
        /// schedules happens later, from the main thread's queue, not inside this constructor.
        /// </summary>
        public LoginViewModel(INavigation navigation)
        {
            Navigation = navigation;
            isUserExists();


        }

        #endregion
        #region Command Execution Methods

        public void OnSubmit()
        {
            // The combined check has to come first, because with both fields empty the
            // single-field checks below would report only the missing user name.
            if (String.IsNullOrEmpty(_username) && String.IsNullOrEmpty(_password))
            {
                DisplayUserNameAndPasswordEmptyPrompt();
                return;
            }
            if (String.IsNullOrEmpty(_username))
            {
                DisplayUserNameEmptyPrompt();
                return;
            }
            if (String.IsNullOrEmpty(_password))
            {
                DisplayPasswordEmptyPrompt();
                return;
            }

        }

        #region isUserExit
        private void isUserExists()
        {
            // IsBusy goes true here on the caller's thread and is cleared inside the posted
            // delegate once MainPage has been replaced.
            IsBusy = true;
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage = new View.RootMenuPage("");
                        IsBusy = false;
                    });
                }
                catch (NoInternetExcepiton)
                {
                    IsBusy = false;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayNoInternetExcepitonPrompt();
                    });
                }
                catch (NetworkTimeoutException)
                {
                    IsBusy = false;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayNetworkTimeoutExceptionPrompt();
                    });
                }
                catch (Exception)
                {
                    IsBusy = false;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayExceptionPrompt();
                    });
                }
            });
        }
        #endregion
        /// <summary>
        /// Clears both fields through their setters, so the bound entries are emptied as well.
        /// </summary>
        public void OnReset()
        {
            UserName = string.Empty;
            Password = string.Empty;
        }

        /// <summary>
        /// Pushes a new ForgetPassword page onto the stack given to the constructor. Nothing here
        /// sets IsBusy.
        /// </summary>
        public async System.Threading.Tasks.Task OnForgetPassword()
        {
            await Navigation.PushAsync(new View.ForgetPassword());
        }

        public async System.Threading.Tasks.Task OnNewUser()
        {
            await Navigation.PushAsync(new View.NewUser());
        }

        #endregion
    }
}
