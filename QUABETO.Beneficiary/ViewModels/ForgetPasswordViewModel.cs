/*
 * Runs a two-step password reset. The first step validates the mobile number, email, security
 * question and answer, then calls LoginModel.VerifyUserDetails on a background task. If the server
 * reports that the user exists, IsStopVisible turns off and IsPasswordVisible turns on, which
 * reveals the second step. The second step checks the two new passwords and calls
 * LoginModel.ForgetPassword, using the mobile number as the user id. Both server calls pass their
 * outcome back to the main thread, and every message to the user goes through the public Action
 * fields that the page assigns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using QUABETO.Beneficiary.Model;
using QUABETO.MOBILE_COMMON;
using Xamarin.Forms;

namespace QUABETO.Beneficiary.ViewModels
{
    class ForgetPasswordViewModel : INotifyPropertyChanged
    {
        #region Events

        /// <summary>
        /// The page must set these before any command runs, because the validation and result
        /// handlers invoke them directly with no null checks.
        /// </summary>
        public Action DisplayNoInternetExcepitonPrompt;
        public Action DisplayNetworkTimeoutExceptionPrompt;
        public Action DisplayExceptionPrompt;

        public Action DisplayMobileNoEmptyPrompt;
        public Action DisplayMobileNoLengthPrompt;
        public Action DisplayMobileNoNumericPrompt;
        public Action DisplayEmailEmptyPrompt;
        public Action DisplayInvalidEmailPrompt;
        public Action DisplaySecurityAnswer;
        public Action DisplaySecurityQuestion;
        public Action DisplayPasswordMismatch;
        public Action DisplayPasswordLength;
        public Action DisplayrePasswordMismatch;
        public Action DisplayPasswordNotChanged;
        public Action DisplayPasswordChanged;
        #endregion



        #region Fields
        private string _userid;
        private string _mobileNo;
        private string _email;
        private string _securityAns;
        private string _NewPassword;
        private string _ReEnterPassword;
        private bool _isVisiblePassword;
        private bool _isStopVisible;
        private bool _isPasswordVisible;
        #endregion

        #region private Methods

        protected void RaisePropertyChanged(string propertyName)
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed(this, new PropertyChangedEventArgs(propertyName));

        }

        #endregion

        #region Properties
        #region Public

        /// <summary>
        /// Starts with an empty delegate, which lets most setters here invoke it directly without a
        /// null test.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public string UserId
        {
            get { return _userid; }
            set { _userid = value; PropertyChanged(this, new PropertyChangedEventArgs("UserId")); }
        }

        public string MobileNo
        {
            get { return _mobileNo; }
            set { _mobileNo = value; PropertyChanged(this, new PropertyChangedEventArgs("MobileNo")); }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; PropertyChanged(this, new PropertyChangedEventArgs("Email")); }
        }

        /// <summary>
        /// Filled from Helper.getSecurityQuestions in the constructor. The constructor and OnReset
        /// both read index 0, so the list must not be empty.
        /// </summary>
        public List<SecuirtyQuestion> SecurityQuestionList { get; set; }
        private SecuirtyQuestion _securityQues { get; set; }

        public SecuirtyQuestion SelectedSecurityQuestion
        {
            get { return _securityQues; }
            // Raises PropertyChanged only when the value actually changes, so reselecting the
            // current question in OnReset raises nothing.
            set
            {
                if (_securityQues != value)
                {
                    _securityQues = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedSecurityQuestion"));
                }
            }
        }


        public string SecurityAnswer
        {
            get { return _securityAns; }
            set { _securityAns = value; PropertyChanged(this, new PropertyChangedEventArgs("SecurityAnswer")); }
        }

        public string NewPassword
        {
            get { return _NewPassword; }
            set { _NewPassword = value; PropertyChanged(this, new PropertyChangedEventArgs("NewPassword")); }
        }

        public string ReEnterPassword
        {
            get { return _ReEnterPassword; }
            set { _ReEnterPassword = value; PropertyChanged(this, new PropertyChangedEventArgs("ReEnterPassword")); }
        }


        /// <summary>
        /// ResetPasswordCommand runs the first step, ChangeCommand runs the second, and
        /// ResetCommand clears the form.
        /// </summary>
        public ICommand ResetPasswordCommand { get; protected set; }

        public ICommand ResetCommand { get; protected set; }

        public ICommand ChangeCommand { get; protected set; }




        public bool IsVisiblePassword
        {
            get { return _isVisiblePassword; }
            set { _isVisiblePassword = value; PropertyChanged(this, new PropertyChangedEventArgs("IsVisiblePassword")); }
        }




        public bool IsStopVisible
        {
            get { return _isStopVisible; }
            set
            {
                _isStopVisible = value;
                RaisePropertyChanged("IsStopVisible");
            }
        }

        public bool IsPasswordVisible
        {
            get { return _isPasswordVisible; }
            set
            {
                _isPasswordVisible = value;
                RaisePropertyChanged("IsPasswordVisible");
            }
        }

        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// The question list has to be loaded before SelectedSecurityQuestion is set, because the
        /// initial selection is read from index 0.
        /// </summary>
        public ForgetPasswordViewModel()
        {
            IsStopVisible = true;
            IsPasswordVisible = false;
            ResetCommand = new Command(OnReset);
            ResetPasswordCommand = new Command(OnResetPasswordCommand);
            ChangeCommand = new Command(OnChangeCommand);
            SecurityQuestionList = Helper.getSecurityQuestions();
            SelectedSecurityQuestion = SecurityQuestionList[0];
        }

        #endregion

        #region Command Execution Methods

        /// <summary>
        /// Clears the first-step inputs and shows the first step again. NewPassword,
        /// ReEnterPassword and UserId keep their current values.
        /// </summary>
        public void OnReset()
        {
            MobileNo = string.Empty;
            Email = string.Empty;
            SelectedSecurityQuestion = SecurityQuestionList[0];
            SecurityAnswer = string.Empty;
            IsStopVisible = true;
            IsPasswordVisible = false;
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure, each with its own prompt:
        /// mobile empty, mobile not exactly 10 characters, mobile not numeric, email empty, email
        /// format, question placeholder, answer empty. For example, "98765" fails the length check
        /// and never reaches the numeric or email checks.
        /// </summary>
        public void OnResetPasswordCommand()
        {
            Helper validator = new Helper();
            if (String.IsNullOrEmpty(_mobileNo))
            {
                DisplayMobileNoEmptyPrompt();
                return;
            }

            if (_mobileNo.Length != 10)
            {
                DisplayMobileNoLengthPrompt();
                return;
            }

            if (_mobileNo.Trim().Length == 10)
            {
                if (!validator.IsNumeric(_mobileNo.Trim()))
                {
                    DisplayMobileNoNumericPrompt();
                    return;
                }
            }
            if (String.IsNullOrEmpty(_email))
            {
                DisplayEmailEmptyPrompt();
                return;
            }
            if (_email.Trim().Length > 0)
            {
                if (!validator.IsEmail(_email))
                {
                    DisplayInvalidEmailPrompt();
                    return;
                }
            }

            // A selected question whose Value is "Select One" counts as no choice and shows the
            // question prompt.
            if (_securityQues.Value.Equals("Select One"))
            {
                DisplaySecurityQuestion();
                return;
            }

            if (String.IsNullOrEmpty(_securityAns))
            {
                DisplaySecurityAnswer();
                return;
            }
            VerifyUserDetails();
        }

        /// <summary>
        /// Runs the server call on a thread-pool task so the UI thread is not blocked. The command
        /// returns before the result arrives.
        /// </summary>
        private void VerifyUserDetails()
        {
            System.Threading.Tasks.Task.Run(async () =>
            {
                UserBO response;
                // Exceptions from the model map to three prompts: no internet, network timeout,
                // and a generic prompt for any other exception. Each prompt is posted to the main
                // thread.
                try
                {
                    var loginModel = new LoginModel();
                    // The mobile number is used as the user id and is passed twice to the
                    // verification call.
                    _userid = _mobileNo;
                    response = await loginModel.VerifyUserDetails(_userid, _mobileNo, _email, _securityQues.Value, _securityAns);

                    // Result handling is posted to the main thread because it changes bound
                    // properties and shows prompts. A null response leaves the form unchanged and
                    // shows no message.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (response != null)
                        {
                            if (response.IsUserExist)
                            {
                                IsStopVisible = false;
                                IsPasswordVisible = true;
                            }
                            else
                            {
                                // A non-null response that reports no such user is shown through
                                // the password-mismatch prompt.
                                DisplayPasswordMismatch();
                            }
                        }

                    });

                }
                catch (NoInternetExcepiton)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayNoInternetExcepitonPrompt();
                    });
                }
                catch (NetworkTimeoutException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayNetworkTimeoutExceptionPrompt();
                    });
                }
                catch (Exception)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayExceptionPrompt();
                    });
                }
            });
        }

        /// <summary>
        /// Both entries must be at least 8 characters after trimming, but the equality test
        /// compares the untrimmed strings. For example, "abcdefgh" and "abcdefgh " pass both length
        /// checks and then fail with the mismatch prompt.
        /// </summary>
        public void OnChangeCommand()
        {
            if (String.IsNullOrEmpty(_NewPassword) || _NewPassword.Trim().Length < 8)
            {
                DisplayPasswordLength();
                return;
            }
            if (String.IsNullOrEmpty(_ReEnterPassword) || _ReEnterPassword.Trim().Length < 8)
            {
                DisplayPasswordLength();
                return;
            }
            if (!_NewPassword.Equals(_ReEnterPassword))
            {
                DisplayrePasswordMismatch();
                return;
            }
            ForgetPassword();
        }

        /// <summary>
        /// Sends ReEnterPassword, which equals NewPassword once OnChangeCommand's checks have
        /// passed. The mobile number is again used as the user id.
        /// </summary>
        private void ForgetPassword()
        {
            System.Threading.Tasks.Task.Run(async () =>
            {
                string response;
                try
                {
                    var loginModel = new LoginModel();
                    _userid = _mobileNo;
                    response = await loginModel.ForgetPassword(_userid, _ReEnterPassword);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (response != null)
                        {
                            // Success is recognised only by this exact response text. Any other
                            // non-null string shows the not-changed prompt, and a null response
                            // shows nothing.
                            if (response.Equals("Password Changed Successful."))
                            {
                                DisplayPasswordChanged();
                                // Replacing MainPage with a new Login page drops the current
                                // navigation stack, so the user cannot go back to the reset form.
                                Application.Current.MainPage = new View.Login();
                            }
                            else
                            {
                                DisplayPasswordNotChanged();
                            }
                        }

                    });

                }
                catch (NoInternetExcepiton)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayNoInternetExcepitonPrompt();
                    });
                }
                catch (NetworkTimeoutException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayNetworkTimeoutExceptionPrompt();
                    });
                }
                catch (Exception)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayExceptionPrompt();
                    });
                }
            });
        }

        #endregion
    }
}
