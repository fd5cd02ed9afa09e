/*
 * Drives a new-user registration form in three stages: the user fills in details and asks for a
 * one-time code, enters that code to unlock the password fields, then submits to create the
 * account. Each stage checks its fields in a fixed order and reports the first failure through a
 * view-supplied Action, so a failed attempt shows a single prompt. Network calls run on a
 * background task and post their outcome back with Device.BeginInvokeOnMainThread. The generated
 * code passes between stages through the application-wide resource dictionary under the key "OTP",
 * which the constructor and reset both clear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using QUABETO.Beneficiary.Model;
using QUABETO.Beneficiary.View;
using QUABETO.MOBILE_COMMON;
using Xamarin.Forms;

namespace QUABETO.Beneficiary.ViewModels
{
    class NewUserViewModel : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// These Actions are assigned by the view and invoked without a null check, so each must be
        /// set before the code path that uses it runs.
        /// </summary>
        public Action DisplayNoInternetExcepitonPrompt;
        public Action DisplayNetworkTimeoutExceptionPrompt;
        public Action DisplayExceptionPrompt;
        public Action DisplayInvalidOtpPrompt;
        public Action DisplayUserNameAndMobileNoEmptyPrompt;
        public Action DisplayUserNameEmptyPrompt;
        public Action DisplayUserIdEmptyPrompt;
        public Action DisplayMobileNoEmptyPrompt;
        public Action DisplayMobileNoLengthPrompt;
        public Action DisplayMobileNoNumericPrompt;
        public Action DisplayVerifyOtpEmptyPrompt;
        public Action DisplayPasswordEmptyPrompt;
        public Action DisplayEmailEmptyPrompt;
        public Action DisplayInvalidEmailPrompt;
        public Action DisplaySecurityAnswer;
        public Action DisplaySecurityQuestion;
        public Action DisplayPasswordLength;
        public Action DisplayrePasswordMismatch;
        public Action DisplayRegisteredSucessfully;
        public Action DisplayUserAlready;

        private string _username;
        private string _userid;
        private string _mobileNo;
        private string _email;
        private string _password;
        private string _reEnterPassword;
        private string _securityAns;
        private string _verifyOtp;

        /// <summary>
        /// These two flags gate the later stages: IsVisibleVerifyOtp turns on only once a code has
        /// been sent and stored, and IsVisiblePassword only once the entered code matches it.
        /// </summary>
        private bool _isVisibleVerifyOtp = false;
        private bool _isVisiblePassword = false;
        /// <summary>
        /// Cleared after a code has been sent successfully, and set back to true by the constructor
        /// and by reset.
        /// </summary>
        private bool _isEnable = true;
        /// <summary>
        /// Copies the handler before the null check. Only IsEnable raises through here; the other
        /// setters invoke PropertyChanged directly.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler changed = PropertyChanged;
            if (changed == null)
                return;

            changed(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        ///<para>the username of user</para>
        /// </summary>
        public string UserName
        {
            get { return _username; }
            set { _username = value; PropertyChanged(this, new PropertyChangedEventArgs("UserName")); }
        }
        /// <summary>
        /// <para>the userid of user</para>
        /// </summary>
        public string UserId
        {
            get { return _userid; }
            set { _userid = value; PropertyChanged(this, new PropertyChangedEventArgs("UserId")); }
        }
        /// <summary>
        /// <para>the mobileNo of user</para>
        /// </summary>
        public string MobileNo
        {
            get { return _mobileNo; }
            set { _mobileNo = value; PropertyChanged(this, new PropertyChangedEventArgs("MobileNo")); }
        }
        /// <summary>
        /// <para>the email of user</para>
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { _email = value; PropertyChanged(this, new PropertyChangedEventArgs("Email")); }
        }
        /// <summary>
        /// <para>the password of user</para>
        /// </summary>
        public string Password

        {
            get { return _password; }
            set { _password = value; PropertyChanged(this, new PropertyChangedEventArgs("Password")); }
        }
        /// <summary>
        /// <para>the re-enterPassword of user</para>
        /// </summary>
        public string ReEnterPassword
        {
            get { return _reEnterPassword; }
            set { _reEnterPassword = value; PropertyChanged(this, new PropertyChangedEventArgs("ReEnterPassword")); }
        }

        /// <summary>
        /// the list of securityquestion
        /// </summary>
        public List<SecuirtyQuestion> SecurityQuestionList { get; set; }
        SecuirtyQuestion _securityQues { get; set; }
        /// <summary>
        /// <para>get and set securityquestion</para>
        /// </summary>
        public SecuirtyQuestion SelectedSecurityQuestion
        {

            get
            {
                return _securityQues;
            }
            set
            {
                // Notifies only when the assigned question differs from the current one, so
                // reselecting the same entry raises nothing.
                if (_securityQues != value)
                {
                    _securityQues = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedSecurityQuestion"));
                }
            }
        }
        /// <summary>
        /// <para>get and set SecurityAnswer</para>
        /// </summary>
        public string SecurityAnswer
        {
            get { return _securityAns; }
            set { _securityAns = value; PropertyChanged(this, new PropertyChangedEventArgs("SecurityAnswer")); }
        }
        /// <summary>
        /// <para>get and set verifyOtp</para>
        /// </summary>
        public string VerifyOtp
        {
            get { return _verifyOtp; }
            set { _verifyOtp = value; PropertyChanged(this, new PropertyChangedEventArgs("VerifyOtp")); }
        }
        /// <summary>
        /// <para> condition for visible verifyOtp enable</para>
        /// </summary>
        public bool IsVisibleVerifyOtp
        {
            get { return _isVisibleVerifyOtp; }
            set
            { _isVisibleVerifyOtp = value; PropertyChanged(this, new PropertyChangedEventArgs("IsVisibleVerifyOtp")); }
        }
        /// <summary>
        /// <para> condition for visible password enable</para>
        /// </summary>
        public bool IsVisiblePassword
        {
            get { return _isVisiblePassword; }
            set { _isVisiblePassword = value; PropertyChanged(this, new PropertyChangedEventArgs("IsVisiblePassword")); }
        }
        public bool IsEnable
        {
            get
            {
                return _isEnable;
            }
            set
            {
                _isEnable = value;
                RaisePropertyChanged("IsEnable");
            }
        }

        #endregion

        public ICommand ResetCommand { get; protected set; }
        public ICommand GenerateOtpCommand { get; protected set; }
        public ICommand VerifyOtpCommand { get; protected set; }
        public ICommand SubmitCommand { get; protected set; }

        /// <summary>
        /// Starts with an empty handler, so the setters can invoke the event directly even when
        /// nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Creates the commands, sets the stage flags, picks the first question, then clears any
        /// stored code, which leaves the form at its first stage.
        /// </summary>
        public NewUserViewModel()
        {
            ResetCommand = new Command(OnReset);
            GenerateOtpCommand = new Command(OnGenerateOtpCommand);
            VerifyOtpCommand = new Command(OnVerifyOtpCommand);
            SubmitCommand = new Command(OnSubmitCommand);
            IsVisibleVerifyOtp = false;
            IsVisiblePassword = false;
            IsEnable = true;
            // Index 0 becomes the default selection, so the list from Helper.getSecurityQuestions
            // must hold at least one entry.
            SecurityQuestionList = Helper.getSecurityQuestions();
            SelectedSecurityQuestion = SecurityQuestionList[0];
            // Removing a code left in the shared resources means only a code sent from this form
            // instance can be verified.
            if (Application.Current.Resources.ContainsKey("OTP"))
            {
                Application.Current.Resources.Remove("OTP");
            }
        }
        /// <summary>
        /// <para>Intialise all empty values</para>
        /// </summary>
        public void OnReset()
        {
            // Returns the form to its first stage: fields emptied, question back to the first
            // entry, both later stages hidden and code generation enabled again.
            UserName = string.Empty;
            UserId = string.Empty;
            MobileNo = string.Empty;
            Email = string.Empty;
            SelectedSecurityQuestion = SecurityQuestionList[0];
            SecurityAnswer = string.Empty;
            VerifyOtp = string.Empty;
            IsVisibleVerifyOtp = false;
            Password = string.Empty;
            IsVisiblePassword = false;
            IsEnable = true;
            if (Application.Current.Resources.ContainsKey("OTP"))
            {
                Application.Current.Resources.Remove("OTP");
            }
        }
        /// <summary>
        ///<para> action for OnGenerateOtpCommand</para>
        /// </summary>
        public void OnGenerateOtpCommand()
        {
            Helper objhelper = new Helper();
            // Hides the code-entry stage before validating, so a new request that fails validation
            // also withdraws any earlier code field.
            IsVisibleVerifyOtp = false;
            // Checks run in this order, and the first failure ends the call: name and mobile
            // number, the 10-character length, digits only, email present and well formed, a
            // chosen question, then an answer. For example, an empty user name with mobile "98765"
            // shows only the user-name prompt, not the length prompt.
            if (string.IsNullOrEmpty(_username) && string.IsNullOrEmpty(_mobileNo))
            {
                DisplayUserNameAndMobileNoEmptyPrompt();
                return;
            }
            else if (string.IsNullOrEmpty(_username))
            {
                DisplayUserNameEmptyPrompt();
                return;
            }
            else if (string.IsNullOrEmpty(_mobileNo))
            {
                DisplayMobileNoEmptyPrompt();
                return;
            }
            else if (_mobileNo.Length != 10)
            {
                DisplayMobileNoLengthPrompt();
                return;
            }
            // The digit test uses the trimmed number and runs only when trimming still leaves 10
            // characters; Helper.IsNumeric makes the decision.
            if (_mobileNo.Trim().Length == 10 && !objhelper.IsNumeric(_mobileNo.Trim()))
            {
                DisplayMobileNoNumericPrompt();
                return;
            }
            // An email of only whitespace counts as empty; any other value must pass
            // Helper.IsEmail.
            if (string.IsNullOrWhiteSpace(_email))
            {
                DisplayEmailEmptyPrompt();
                return;
            }
            if (_email.Trim().Length > 0 && !objhelper.IsEmail(_email))
            {
                DisplayInvalidEmailPrompt();
                return;
            }
            // An entry whose Value is "Select One" counts as no question chosen.
            if (_securityQues.Value.Equals("Select One"))
            {
                DisplaySecurityQuestion();
                return;
            }
            if (string.IsNullOrEmpty(_securityAns))
            {
                DisplaySecurityAnswer();
                return;
            }
            // The profile lookup runs off the UI thread, and every outcome, including each
            // exception type caught below, is posted back to the main thread before prompts or
            // bound properties change.
            Task.Run(async () =>
             {
                 try
                 {
                     LoginModel objLoginModel = new LoginModel();
                     // The lookup uses the mobile number alone, and IsUserExist on the returned
                     // profile decides between refusing and sending a code.
                     UserBO result = await objLoginModel.GetUserProfile(_mobileNo);
                     Device.BeginInvokeOnMainThread(async () =>
                     {
                         // A mobile number that already has a profile stops here, and no code is
                         // sent.
                         if (result.IsUserExist == true)
                         {
                             DisplayUserAlready();
                             return;
                         }
                         else
                         {
                             // Builds a four-digit code in which no digit repeats.
                             string allowedChars = "1234567890";
                             int i = 4;
                             string strOTP = string.Empty;
                             using (System.Security.Cryptography.RandomNumberGenerator objRandom = System.Security.Cryptography.RandomNumberGenerator.Create())
                             {
                                 byte[] randomByte = new byte[1];
                                 // build the code
                                 for (int count = 0; count < i; count++)
                                 {
                                     string position = string.Empty;
                                     // The outer loop draws again while the digit is already in
                                     // the code; for example, a draw of '7' when the code so far
                                     // is "37" is discarded.
                                     do
                                     {
                                         // Bytes 250 to 255 are drawn again, so each digit comes
                                         // from exactly 25 of the 250 accepted values and all
                                         // digits are equally likely. For example, byte 137 gives
                                         // 137 % 10 = 7, which is the character '7'.
                                         do
                                         {
                                             objRandom.GetBytes(randomByte);
                                         }
                                         while (randomByte[0] >= 250);
                                         int numPosition = randomByte[0] % allowedChars.Length;
                                         position = allowedChars.ToCharArray()[numPosition].ToString();
                                     }
                                     while (strOTP.IndexOf(position) != -1);
                                     strOTP += position;
                                 }
                             }
                             // The code reaches the entered mobile number only inside this message
                             // text.
                             string strSMSText = "The otp for mobile app" + " :  " + strOTP;
                             // This block runs later on the main thread, outside the outer try, so
                             // the SMS call needs a handler of its own.
                             try
                             {
                                 await Utils.SendSms(_mobileNo, strSMSText);
                             }
                             catch (Exception exSMS)
                             {
                                 // The code never reached the user: nothing is stored, and Generate OTP stays open.
                                 DisplayExceptionPrompt();
                                 return;
                             }

                             // Set only after the SMS call has returned without an exception.
                             IsEnable = false;
                             // The code is stored, and the code-entry stage shown, only when
                             // nothing is already held under "OTP".
                             if (!Application.Current.Resources.ContainsKey("OTP"))
                             {
                                 Application.Current.Resources.Add("OTP", strOTP);
                                 IsVisibleVerifyOtp = true;
                             }
                             return;
                         }
                     });

                 }
                 catch (NoInternetExcepiton ex)
                 {
                     // Loss of connection, a timeout and any other failure of the profile lookup
                     // each lead to their own prompt.
                     Device.BeginInvokeOnMainThread(() =>
                     {
                         DisplayNoInternetExcepitonPrompt();
                         return;
                     });
                 }
                 catch (NetworkTimeoutException ex)
                 {
                     Device.BeginInvokeOnMainThread(() =>
                     {
                         DisplayNetworkTimeoutExceptionPrompt();
                         return;
                     });

                 }
                 catch (Exception ex)
                 {
                     Device.BeginInvokeOnMainThread(() =>
                     {
                         DisplayExceptionPrompt();
                         return;
                     });
                 }
             });
        }
        /// <summary>
        ///<para> action for OnVerifyOtpCommand</para>
        /// </summary>
        public void OnVerifyOtpCommand()
        {
            // An empty entry shows its prompt. Otherwise the entry must equal the stored code
            // exactly, with no trimming, for the password stage to appear; when no code is stored,
            // neither a prompt nor a stage change follows.
            if (string.IsNullOrEmpty(_verifyOtp))
            {
                DisplayVerifyOtpEmptyPrompt();
                return;
            }
            if (Application.Current.Resources.ContainsKey("OTP"))
            {
                if (((string)Application.Current.Resources["OTP"]).Equals(_verifyOtp))
                {
                    IsVisiblePassword = true;
                    return;
                }
                else
                {
                    DisplayInvalidOtpPrompt();
                }
            }

        }

        /// <summary>
        /// <para> Action for OnSubmitCommand</para>
        /// </summary>
        public void OnSubmitCommand()
        {
            // Both passwords need at least 8 characters, the re-entered one counted after
            // trimming, and they must then be identical. For example, "secret12" with "secret13"
            // passes both length checks and shows the mismatch prompt.
            if (string.IsNullOrEmpty(_password))
            {
                DisplayPasswordEmptyPrompt();
                return;
            }
            if (_password.Length < 8)
            {
                DisplayPasswordLength();
                return;
            }
            if (_reEnterPassword == null || _reEnterPassword.Trim().Length < 8)
            {
                DisplayPasswordLength();
                return;
            }
            else if (!_password.Equals(_reEnterPassword))
            {
                DisplayrePasswordMismatch();
                return;
            }
            SaveNewUser();
        }
        /// <summary>
        ///<para> To save new user</para>
        /// </summary>
        private void SaveNewUser()
        {
            // Calls LoginModel.CreateUser on a background task with the collected fields, the
            // selected question's Value and the answer, then handles the reply on the main thread.
            Task.Run(async () =>
            {
                try
                {

                    LoginModel objLoginModel = new LoginModel();
                    string result = await objLoginModel.CreateUser(_mobileNo, _username, _password, _mobileNo, _email, _securityQues.Value,
                        _securityAns);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (result != null)
                        {
                            // Only this exact reply counts as success: the success prompt shows
                            // and the app's main page is replaced by the login page. Any other
                            // non-null reply shows the general error prompt.
                            if (result.Equals("User created Successfully."))
                            {
                                DisplayRegisteredSucessfully();
                                Application.Current.MainPage = new Login();
                                return;
                            }
                            else
                            {
                                DisplayExceptionPrompt();
                            }
                        }
                    });
                }
                catch (NoInternetExcepiton ex)
                {
                    // Failures of the create call lead to the same three prompts as failures of
                    // the code request.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayNoInternetExcepitonPrompt();
                        return;
                    });
                }
                catch (NetworkTimeoutException ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayNetworkTimeoutExceptionPrompt();
                        return;
                    });

                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayExceptionPrompt();
                        return;
                    });
                }
            });
        }
    }
}
