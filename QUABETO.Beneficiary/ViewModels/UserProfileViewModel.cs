/*
 * Shows the signed-in user's profile for editing and sends changes back. The constructor reads
 * "UserID" from the application resources, fetches the profile in the background and fills the
 * bound properties on the main thread. It also matches the stored question text to an entry in the
 * question list and stores that entry's index under "SecQue". OnUpdateCommand validates the fields
 * in order and then calls UpdateUserProfile, which sends them and replaces the main page on the
 * exact success reply. OnResetCommand only clears the local fields. Each failure type calls its
 * own Display* delegate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using QUABETO.Beneficiary.Model;
using QUABETO.Beneficiary.View;
using QUABETO.MOBILE_COMMON;
using Xamarin.Forms;

namespace QUABETO.Beneficiary.ViewModels
{
    internal class UserProfileViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The view sets these delegates, and each is invoked directly when its validation or
        /// network outcome occurs.
        /// </summary>
        public Action DisplayNoInternetExcepitonPrompt;
        public Action DisplayNetworkTimeoutExceptionPrompt;
        public Action DisplayExceptionPrompt;
        public Action DisplayUserNameEmptyPrompt;
        public Action DisplayEmailEmptyPrompt;
        public Action DisplayInvalidEmailPrompt;
        public Action DisplaySecurityAnswer;
        public Action DisplaySecurityQuestion;
        private string _username;
        private string _userid;
        private string _email;
        private string _securityAns;


        public UserProfileViewModel()
        {
            UpdateCommand = new Command(OnUpdateCommand);
            ResetCommand = new Command(OnResetCommand);
            SecurityQuestionList = Helper.getSecurityQuestions();
            // The question list must not be empty, because entry 0 is the default selection and is
            // also what Reset returns to.
            SelectedSecurityQuestion = SecurityQuestionList[0];
            LoginModel logMod = new LoginModel();
            // Without a "UserID" resource, _userid stays null and is passed as is to
            // GetUserProfile.
            if (Application.Current.Resources.ContainsKey("UserID"))
            {
                this._userid = (string)Application.Current.Resources["UserID"];
            }
            // The profile loads off the main thread, and the fields are filled on the main thread
            // once it arrives; a failure there is caught below too.
            Task.Run(async () =>
            {
                try
                {
                    UserBO objUserDetail = await logMod.GetUserProfile(this._userid);
                    await Device.InvokeOnMainThreadAsync(() =>
                    {
                        if (objUserDetail != null)
                        {
                            UserName = objUserDetail.UserName.ToString();
                            Email = objUserDetail.EmailId.ToString();
                            SelectedText = objUserDetail.SecurityQues.ToString();
                            // The first question, in list order, whose Value appears within the
                            // stored text wins. The index i from this fresh Helper list picks from
                            // SecurityQuestionList, so both lists must come back in the same
                            // order.
                            int i = 0;
                            foreach (SecuirtyQuestion item in Helper.getSecurityQuestions())
                            {
                                if (SelectedText.Contains(item.Value))
                                {
                                    SelectedSecurityQuestion = SecurityQuestionList[i];
                                    break;
                                }
                                else
                                {
                                    // If nothing matches, i ends equal to the number of questions
                                    // and the selection stays as it was.
                                    i++;
                                }
                            }
                            // ResourceDictionary.Add throws on an existing key, so any old value
                            // is removed first. After this step, "SecQue" holds the matched index,
                            // or the count when nothing matched.
                            if (Application.Current.Resources.ContainsKey("SecQue"))
                            {
                                Application.Current.Resources.Remove("SecQue");
                            }
                            Application.Current.Resources.Add("SecQue", i);
                            SecurityAnswer = objUserDetail.SecurityAns.ToString();
                        }
                    });
                }
                catch(NoInternetExcepiton e)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        DisplayNoInternetExcepitonPrompt();
                    });
                }
                catch(NetworkTimeoutException e)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        DisplayNetworkTimeoutExceptionPrompt();
                    });
                }
                catch(Exception e)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        DisplayExceptionPrompt();
                    });
                }
            });
        }

        public string UserName
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UserName"));
            }
        }

        public string UserId
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UserId"));
            }
        }

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Email"));
            }
        }

        public List<SecuirtyQuestion> SecurityQuestionList { get; set; }
        private SecuirtyQuestion _securityQues { get; set; }
        public SecuirtyQuestion SelectedSecurityQuestion
        {
            get { return _securityQues; }
            set
            {
                // The event is raised only when a different object is assigned; reselecting the
                // same entry is silent.
                if (_securityQues != value)
                {
                    _securityQues = value;
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SelectedSecurityQuestion"));
                }
            }
        }
        /// <summary>
        /// This is a plain property with no change notification; it holds the stored question text
        /// used for matching.
        /// </summary>
        public string SelectedText { get; set; }

        public string SecurityAnswer
        {
            get
            {
                return _securityAns;
            }
            set
            {
                _securityAns = value;
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SecurityAnswer"));
            }
        }

        public ICommand UpdateCommand { get; protected set; }
        public ICommand ResetCommand { get; protected set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Checks run in order, and the first failure shows its prompt and stops. The user name and
        /// the answer use IsNullOrEmpty, so all-space text passes them, while the email uses
        /// IsNullOrWhiteSpace. The Trim test at the email check always holds by then, so only the
        /// format check decides.
        /// </summary>
        public void OnUpdateCommand()
        {
            Helper helper = new Helper();
            if (string.IsNullOrEmpty(this._username))
            {
                DisplayUserNameEmptyPrompt();
                return;
            }
            if (string.IsNullOrWhiteSpace(this._email))
            {
                DisplayEmailEmptyPrompt();
                return;
            }
            if (this._email.Trim().Length > 0 && !helper.IsEmail(this._email))
            {
                DisplayInvalidEmailPrompt();
                return;
            }
            // A selection whose Value is "Select One" counts as no question chosen.
            if (this._securityQues.Value.Equals("Select One"))
            {
                DisplaySecurityQuestion();
                return;
            }
            if (string.IsNullOrEmpty(this._securityAns))
            {
                DisplaySecurityAnswer();
                return;
            }
            UpdateUserProfile();
        }

        private void UpdateUserProfile()
        {
            Task.Run(async () =>
            {
                try
                {
                    #region Update user
                    LoginModel logMod = new LoginModel();
                    // The id is read again from the resources when present, so a Reset, which
                    // empties UserId, does not blank the id that is sent.
                    if (Application.Current.Resources.ContainsKey("UserID"))
                    {
                        this._userid = (string)Application.Current.Resources["UserID"];
                    }
                    // The selected question is sent by its Value, the same field the placeholder
                    // check compares.
                    string ret = await logMod.UpdateUser(this._userid, this._username, this._email, this._securityQues.Value, this._securityAns);
                    Device.BeginInvokeOnMainThread(() => {
                        if (ret != null)
                        {
                            // Only this exact reply counts as success and replaces the main page
                            // with the root menu. Any other non-null reply shows the error
                            // prompt, and a null reply shows nothing.
                            if (ret.Equals("User Profile Updated Successfully."))
                            {
                                Application.Current.MainPage = new RootMenuPage(string.Empty);
                            }
                            else
                            {
                                DisplayExceptionPrompt();
                            }
                        }
                    }); 
                    #endregion
                }
                catch(NoInternetExcepiton e)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        DisplayNoInternetExcepitonPrompt();
                    });
                }
                catch (NetworkTimeoutException e)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        DisplayNetworkTimeoutExceptionPrompt();
                    });
                }
                catch (Exception e)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        DisplayExceptionPrompt();
                    });
                }
                });
        }

        /// <summary>
        /// Only local state changes here and nothing is sent. The selection goes back to entry 0,
        /// which the update check rejects only if its Value is "Select One".
        /// </summary>
        public void OnResetCommand()
        {
            UserName = string.Empty;
            UserId = string.Empty;
            Email = string.Empty;
            SelectedSecurityQuestion = SecurityQuestionList[0];
            SecurityAnswer = string.Empty;
        }
    }
}
