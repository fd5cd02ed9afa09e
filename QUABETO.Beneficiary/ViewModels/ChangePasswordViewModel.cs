/*
 * Drives a password change form. OnChangeCommand checks the bound OldPassword, NewPassword and
 * ReEnterPassword values, and only when all checks pass does ChangePassword send them through
 * LoginModel on a background task. Outcomes are reported through the public Action callbacks,
 * which are invoked without null checks, so the page must assign every one before the command
 * runs. A successful change also replaces the application's main page.
 */
using System;
using System.ComponentModel;
using System.Runtime;
using System.Threading.Tasks;
using QUABETO.Beneficiary.Model;
using QUABETO.Beneficiary.View;
using Xamarin.Forms;

namespace QUABETO.Beneficiary.ViewModels
{
    class ChangePasswordViewModel : INotifyPropertyChanged
    {
        #region Callback
        public Action DisplayNoInternetExcepitonPrompt;
        public Action DisplayNetworkTimeoutExceptionPrompt;
        public Action DisplayExceptionPrompt;
        public Action DisplayPasswordLength;
        public Action DisplayrePasswordMismatch;
        public Action  DisplayPasswordNotChanged;
        public Action DisplayPasswordChanged;
        #endregion
        string _userid;
        string _oldpassword;
        string _NewPassword;
        string _ReEnterPassword;


        public string UserId {
            get { return _userid; }
            set { _userid = value; 
                  PropertyChanged(this,new PropertyChangedEventArgs("UserId"));
            }
        }

        public string OldPassword
        {
            get { return _oldpassword; }
            set
            {
                _oldpassword = value;
                PropertyChanged(this, new PropertyChangedEventArgs("OldPassword"));
            }
        }
        public string NewPassword
        {
            get { return _NewPassword; }
            set
            {
                _NewPassword = value;
                PropertyChanged(this, new PropertyChangedEventArgs("NewPassword"));
            }
        }
        public string ReEnterPassword
        {
            get { return _ReEnterPassword; }
            set
            {
                _ReEnterPassword = value;
                PropertyChanged(this, new PropertyChangedEventArgs("ReEnterPassword"));
            }
        }

        public System.Windows.Input.ICommand ChangeCommand { get; protected set; }

        /// <summary>
        /// Starts with an empty delegate so the property setters can raise the event even when
        /// nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public ChangePasswordViewModel()
        {
            ChangeCommand = new Command(OnChangeCommand);
        }
        public void  OnChangeCommand()
        {
            // Null counts as empty, and surrounding spaces are trimmed before measuring. For
            // example, "  abc1234  " has length 7 and is rejected. A short value in any of the
            // three fields shows the same length prompt.
            if ((_oldpassword ?? string.Empty).Trim().Length < 8)
            {
                DisplayPasswordLength();
                return;
            }

            if ((_NewPassword ?? string.Empty).Trim().Length < 8)
            {
                DisplayPasswordLength();
                return;
            }

            if ((_ReEnterPassword ?? string.Empty).Trim().Length < 8)
            {
                DisplayPasswordLength();
                return;
            }
            
             // Compares the untrimmed values ordinally, so "password1" and "password1 " both pass
             // the length checks but fail here. Reaching this line guarantees _NewPassword is not
             // null.
             if(!_NewPassword.Equals(_ReEnterPassword))
            {
                DisplayrePasswordMismatch();
                return;
            }

            ChangePassword();
        }

        private void ChangePassword()
        {
            // The network call runs on a thread pool thread, and each step that touches the UI or
            // the callbacks is marshalled back with Device.BeginInvokeOnMainThread.
            Task.Run(async () =>
            {
                try
                {
                    LoginModel model = new LoginModel();
                    // A UserID stored in the application resources takes precedence over whatever
                    // UserId was bound to the form.
                    if (Application.Current.Resources.ContainsKey("UserID"))
                    {
                        _userid = (string)Application.Current.Resources["UserID"];
                    }
                   // _ReEnterPassword is sent as the new password. The mismatch check above
                   // guarantees it equals NewPassword.
                   var result   = await model.ChangePassword(_userid, _oldpassword, _ReEnterPassword);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // A null result shows no prompt at all. Any text other than the exact
                        // success message counts as a failed change.
                        if (result != null)
                        {
                            if (result.Equals("Password Changed Successful."))
                            {
                                DisplayPasswordChanged();
                                // On success, a new RootMenuPage replaces the whole current page
                                // hierarchy.
                                Application.Current.MainPage = new RootMenuPage("");
                            }
                            else
                            {
                                DisplayPasswordNotChanged();
                            }
                        }
                   
                    });
                }
                catch (NoInternetExcepiton ex)
                {
                    // Only failures from the awaited call reach these handlers, because the
                    // success block runs later on the main thread outside this try. The two
                    // specific network cases must stay ahead of the general Exception catch, or
                    // they would never be reached.
                    Device.BeginInvokeOnMainThread(() => {

                        DisplayNoInternetExcepitonPrompt();

                    });
                }
                catch (NetworkTimeoutException ex)
                {
                    Device.BeginInvokeOnMainThread(() => {

                        DisplayNetworkTimeoutExceptionPrompt();

                    });
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() => {

                        DisplayExceptionPrompt();

                    });
                }
               
            });

        }

    }
}
