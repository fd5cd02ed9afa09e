/*
 * Drives three Xamarin.Forms pages. The first looks up medical records by URN and mobile number,
 * behind a four-symbol captcha and a four-digit OTP. The second searches members and switches
 * between member, dependent, pre-authorisation and claims sections. The third lists specialities
 * matching a search text. The MHR flow keeps its state in Application.Current.Resources under the
 * keys "MHRCaptcha", "MHROTP" and "DataFound". The constructor stores a captcha,
 * OnGenerateOTPCommand checks it, fetches data and stores an OTP, and OnSubmit compares the
 * entered OTP with that stored one before it shows the grid. All three models fetch data inside
 * Task.Run and hand results and Display… callbacks back to the UI through
 * Device.BeginInvokeOnMainThread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using QUABETO.MOBILE_COMMON;
using Xamarin.Forms;
using QUABETO.Beneficiary.Model;
using Xamarin.Forms.Internals;
using System.IO;
using System.Data;

namespace QUABETO.Beneficiary.ViewModels
{
    /// <summary>
    /// Runs the MHR download screen as a fixed sequence: captcha, then Generate OTP (which
    /// validates the inputs, fetches the rows and creates the OTP), then Submit (which checks the
    /// OTP and reveals the rows), then selecting a row to download and open its file.
    /// </summary>
    class MHRDownloadViewModel : INotifyPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// Clears any captcha or OTP a previous instance left in the shared resource dictionary, so
        /// a new page never accepts values meant for an earlier one. It then creates the first
        /// captcha.
        /// </summary>
        public MHRDownloadViewModel()
        {

            if (Xamarin.Forms.Application.Current.Resources.ContainsKey("MHRCaptcha"))
            {
                //Remove the 'CAPTCHA' from the Resource Dictonary
                Application.Current.Resources.Remove("MHRCaptcha");
            }
            if (Xamarin.Forms.Application.Current.Resources.ContainsKey("MHROTP"))
            {
                //Remove the 'OTP' from the Resource Dictonary
                Application.Current.Resources.Remove("MHROTP");
            }
            // The second assignment goes through the Items setter and replaces the collection the
            // first line made, so Items is the instance the page binds to.
            items = new ObservableCollection<MhrDownloadBO>();
            Items = new ObservableCollection<MhrDownloadBO>();

            // Commands bound to the page's buttons.
            SubmitCommand = new Command(OnSubmit);
            DownloadCommand = new Command(OnDownload);

            // Starts with the first set of controls enabled and the second disabled, and the grid
            // hidden until an OTP is verified in OnSubmit.
            IsEnable = true;
            IsEnable1 = false;
            IsGridVisible = false;
            //Refresh Command
            RefreshCommand = new Command(OnRefreshCommand);
            //GenerateOTP Command
            GenerateOTPCommand = new Command(OnGenerateOTPCommand);
            try
            {
                //Create and concatenate string by using StringBuilder.    
                Random random = new Random();
                const string chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
                //Append the Characters.
                StringBuilder captcha = new StringBuilder();
                for (int i = 0; i < 4; i++)
                {
                    // append the letters to captcha
                    captcha.Append(chars[random.Next(chars.Length)]);
                }
                // The captcha goes to two places: CreateCaptcha shows it on the page, and the
                // resource entry is what OnGenerateOTPCommand compares the user's input against.
                CreateCaptcha = captcha.ToString();
                if (!Xamarin.Forms.Application.Current.Resources.ContainsKey("MHRCaptcha"))
                {
                    Xamarin.Forms.Application.Current.Resources.Add("MHRCaptcha", captcha.ToString());
                }
            }
            catch
            {
                throw;
            }
            try
            {
                // Any exception from the platform download service is caught and dropped here, so
                // construction still completes.
                DependencyService.Get<IDownload>().GetData();
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region "Event and Property Changed"

        /// <summary>
        /// Starting with an empty delegate means PropertyChanged is never null, which lets the
        /// property setters invoke it directly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Used by the three enable and visibility flags; the other setters raise the event inline
        /// with the same effect.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion "Event and Property Changed"

        #region "Declaration"

        //Loads the Validation Property

        public Action DisplayNoInternetExcepitonPrompt;

        /// <summary>
        /// Each Display… Action is a callback the page assigns to show a prompt. The view model
        /// invokes them with no null check, so every callback a command can reach must be set
        /// before that command runs, or a NullReferenceException follows.
        /// </summary>
        public Action DisplayNetworkTimeoutExceptionPrompt;

        public Action DisplayExceptionPrompt;

        public Action DisplaySearchEmptyPrompt;

        public Action DisplayUrnLengthPrompt;

        public Action DisplayUrnNumericPrompt;

        public Action DisplayUrnNotFound;

        public Action DisplayMobileEmptyPrompt;

        public Action DisplayMobileLengthPrompt;

        public Action DisplayMobileNumericPrompt;

        public Action DisplayCaptchaEmptyPrompt;

        public Action DisplayCaptchaLengthPrompt;

        public Action DisplayCaptchaMismatch;

        public Action DisplayOTPEmptyPrompt;

        public Action DisplayOTPLengthPrompt;

        public Action DisplayOTPNumericPrompt;

        public Action DisplayOTPMismatch;

        public Action DisplayNoDataPrompt;

        /// <summary>
        /// Backing fields for the bound entries. The validation methods read these fields directly,
        /// not the properties.
        /// </summary>
        private string _urn;
        private string _MobileNo;

        private string _Captcha;
        private string _CreateCaptcha;

        private string _OTP;

        private string _membName;
        private string _membNameV;

        private bool _isBusy;

        private ObservableCollection<MhrDownloadBO> items;

        private bool _isEnable;

        private bool _isEnable1;

        private bool _isGridVisible;

        #endregion "Declaration"

        #region "Property"

        /// <summary>
        /// The constructor assigns all four commands; the protected setters keep the page from
        /// replacing them.
        /// </summary>
        public ICommand SubmitCommand { get; protected set; }

        public ICommand DownloadCommand { get; protected set; }

        public ICommand RefreshCommand { get; protected set; }

        public ICommand GenerateOTPCommand { get; protected set; }

        public string URN
        {
            get { return _urn; }
            set
            {
                _urn = value;
                PropertyChanged(this, new PropertyChangedEventArgs("URN"));
            }
        }

        public string MobileNo
        {
            get { return _MobileNo; }
            set
            {
                _MobileNo = value;
                PropertyChanged(this, new PropertyChangedEventArgs("MobileNo"));
            }
        }

        public string Captcha
        {
            get { return _Captcha; }
            set
            {
                _Captcha = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Captcha"));
            }
        }

        /// <summary>
        /// Holds the displayed captcha. The user's input arrives separately through Captcha.
        /// </summary>
        public string CreateCaptcha
        {
            get { return _CreateCaptcha; }
            set
            {
                _CreateCaptcha = value;
                PropertyChanged(this, new PropertyChangedEventArgs("CreateCaptcha"));
            }
        }

        public string OTP
        {
            get { return _OTP; }
            set 
            {
                _OTP = value;
                PropertyChanged(this, new PropertyChangedEventArgs("OTP"));
            }
        }

        public string MemberName
        {
            get { return _membName; }
            set
            {
                _membName = value;
                PropertyChanged(this, new PropertyChangedEventArgs("MemberName"));
            }
        }

        public string MemberNameV
        {
            get { return _membNameV; }
            set
            {
                _membNameV = value;
                PropertyChanged(this, new PropertyChangedEventArgs("MemberNameV"));
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                PropertyChanged(this, new PropertyChangedEventArgs("IsBusy"));
            }
        }

        /// <summary>
        /// The setter raises no change notification, so the grid only sees changes made inside the
        /// collection. That is why GetMHRData clears and refills it instead of assigning a new one.
        /// </summary>
        public ObservableCollection<MhrDownloadBO> Items
        {
            get { return items; }
            set {
                items = value;
            }
        }

        MhrDownloadBO _selectedUser;
        /// <summary>
        /// Choosing a row starts its download. Assigning the row that is already selected does
        /// nothing, because of the inequality check.
        /// </summary>
        public MhrDownloadBO SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                if (_selectedUser != value)
                {
                    _selectedUser = value;
                    HandleSelectedItem();
                }

            }
        }

        /// <summary>
        /// IsEnable and IsEnable1 are kept opposite: OnGenerateOTPCommand turns the first off and
        /// the second on once an OTP has been created.
        /// </summary>
        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                _isEnable = value;
                RaisePropertyChanged("IsEnable");
            }
        }

        public bool IsEnable1
        {
            get { return _isEnable1; }
            set
            {
                _isEnable1 = value;
                RaisePropertyChanged("IsEnable1");
            }
        }

        /// <summary>
        /// Shown only after OnSubmit finds that the entered OTP matches the stored one.
        /// OnGenerateOTPCommand hides it again on every new lookup.
        /// </summary>
        public bool IsGridVisible
        {
            get { return _isGridVisible; }
            set
            {
                _isGridVisible = value;
                RaisePropertyChanged("IsGridVisible");
            }
        }

        #endregion "Property"

        /// <summary>
        /// async void, so callers do not wait for it. It first downloads the selected row's
        /// DischargeFile from Utils.CLSURL through the platform IDownload service, passing true, an
        /// empty string and "CLAIMS", and then asks the same service to open that file.
        /// </summary>
        async void HandleSelectedItem()
        {
            await DependencyService.Get<IDownload>().DownloadFile(Utils.CLSURL, SelectedUser.DischargeFile, true,"","CLAIMS");
            await DependencyService.Get<IDownload>().OpenFile(SelectedUser.DischargeFile);
        }
        
        #region FUNCTIONS

        /// <summary>
        /// Bound to DownloadCommand. When the URN is empty it shows the empty-search prompt;
        /// otherwise it returns without doing anything.
        /// </summary>
        public void OnDownload()
        {
            if (string.IsNullOrEmpty(_urn))
            {
                //Function for the 'URN is Empty'
                DisplaySearchEmptyPrompt();
                return;
            }
        }

        /// <summary>
        /// Replaces the captcha on request. The old resource entry is removed first, so the
        /// ContainsKey guard below always lets the new value in, and only this new captcha will
        /// match in OnGenerateOTPCommand.
        /// </summary>
        public void OnRefreshCommand()
        {
            Application.Current.Resources.Remove("MHRCaptcha");
            Random random = new Random();
            const string chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
            //Append the Characters.
            StringBuilder captcha = new StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                // append the letters to captcha
                captcha.Append(chars[random.Next(chars.Length)]);
            }
            CreateCaptcha = captcha.ToString();
            if (!Xamarin.Forms.Application.Current.Resources.ContainsKey("MHRCaptcha"))
            {
                Xamarin.Forms.Application.Current.Resources.Add("MHRCaptcha", captcha.ToString());
            }
        }

        /// <summary>
        /// Validates the inputs, then compares the entered captcha with the stored one. On a match
        /// it fetches the URN's rows, and only if rows were found it creates a 4-digit OTP and
        /// requests the SMS for it. Any mismatch or failed check shows one prompt and stops at the
        /// first failure.
        /// </summary>
        public async void OnGenerateOTPCommand()
        {
            // Drops the previous OTP before anything else, so even a failed attempt leaves no
            // older OTP that OnSubmit could accept.
            if (Application.Current.Resources.ContainsKey("MHROTP"))
            {
                //Remove the 'OTP' from the Resource Dictonary
                Application.Current.Resources.Remove("MHROTP");
            }

            Helper Hlpr = new Helper();

            if (string.IsNullOrEmpty(_urn))
            {
                //Function for the 'URN is Empty'
                DisplaySearchEmptyPrompt();
                return;
            }
            // A URN must trim to exactly 22 characters that Hlpr.IsNumeric accepts. For example,
            // 21 digits shows the length prompt, and 22 characters with a letter shows the numeric
            // prompt.
            if (!string.IsNullOrEmpty(_urn))
            {
                //Function for the 'Space at Start and End of "URN" should no be processed'
                if (_urn.Trim().Length > 0 && (_urn.Trim().Length != 22))
                {
                    //Function for the 'URN Length is Invalid'
                    DisplayUrnLengthPrompt();
                    return;
                }
                if (_urn.Trim().Length == 22 && (!Hlpr.IsNumeric(_urn.Trim())))
                {
                    DisplayUrnNumericPrompt();
                    return;
                }
            }

            // The mobile number follows the same pattern as the URN, with exactly 10 characters
            // after trimming.
            if (string.IsNullOrEmpty(_MobileNo))
            {
                //Function for the 'Mobile Number is Empty'
                DisplayMobileEmptyPrompt();
                return;
            }
            if (!string.IsNullOrEmpty(_MobileNo))
            {
                //Function for the 'Space at Start and End of "Mobile Number" should no be processed'
                if (_MobileNo.Trim().Length > 0 && (_MobileNo.Trim().Length != 10))
                {
                    //Function for the 'Mobile Number Length is Invalid'
                    DisplayMobileLengthPrompt();
                    return;
                }
                if (_MobileNo.Trim().Length == 10 && (!Hlpr.IsNumeric(_MobileNo.Trim())))
                {
                    DisplayMobileNumericPrompt();
                    return;
                }
            }
            // If no captcha is stored, the empty string is compared instead. It cannot equal the
            // entered value unless that value is also empty.
            String CaptchaMatch = String.Empty;
            if (Xamarin.Forms.Application.Current.Resources.ContainsKey("MHRCaptcha"))
            {
                CaptchaMatch = (string)Application.Current.Resources["MHRCaptcha"];
            }

            // string.Equals is an exact, case-sensitive comparison with nothing trimmed, so "ab3k"
            // does not match a stored "AB3K".
            if (CaptchaMatch.Equals(_Captcha))
            {
                // Awaiting the fetch matters because the DataFound flag read below is set inside
                // it. GetMHRData removes that flag first, so a flag from an earlier URN cannot
                // carry over.
                await this.GetMHRData();
                // Hides rows from a previous lookup until the new OTP is verified in OnSubmit.
                IsGridVisible = false;
                String DataMatch = String.Empty;
                if (Xamarin.Forms.Application.Current.Resources.ContainsKey("DataFound"))
                {
                    DataMatch = (string)Application.Current.Resources["DataFound"];
                }

                // "Y" is the only value GetMHRData writes. When no rows came back the flag is
                // absent, DataMatch stays empty, and no OTP is made.
                if (DataMatch.Equals("Y"))
                {
                    // The OTP alphabet has nine digits, 1 to 9, with no zero, and the code makes 4
                    // of them.
                    char[] chars = "123456789".ToCharArray();
                    int size = 4;
                    String otp = String.Empty;

                    // Each digit comes from one cryptographic random byte. Bytes 252 to 255 are
                    // rejected because 252 = 9 × 28, which gives every digit exactly 28 of the
                    // byte values and keeps the pick uniform. A digit already in the OTP is drawn
                    // again, so all four digits differ. For example, byte 200 gives 200 % 9 = 2,
                    // which selects '3'.
                    using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                    {
                        byte[] buffer = new byte[1];
                        for (int i = 0; i < size; i++)
                        {
                            String x = String.Empty;
                            do
                            {
                                rng.GetBytes(buffer);
                                x = buffer[0] < 252 ? chars[buffer[0] % chars.Length].ToString() : String.Empty;
                            } while (x.Length == 0 || otp.IndexOf(x) != -1);
                            otp += x;
                        }
                    }
                    // The key was removed at the start of this method, so this stores the OTP just
                    // made. OnSubmit reads it back from here.
                    if (!Xamarin.Forms.Application.Current.Resources.ContainsKey("MHROTP"))
                    {
                        Xamarin.Forms.Application.Current.Resources.Add("MHROTP", otp);
                    }
                    // From this point the OTP stage is active: IsEnable turns off and IsEnable1
                    // turns on.
                    IsEnable = false;
                    IsEnable1 = true;
                    String smsInsertStatus = String.Empty;
                    // The SMS request runs on a worker thread. Failures are turned into prompts on
                    // the main thread and never reach the caller, so the flow continues whatever
                    // the outcome.
                    await Task.Run(async () =>
                    {
                        try
                        {
                            MHRDownloadModel objMHR = new MHRDownloadModel();
                            // Passes the fixed "MHR", "DOWNLOAD" and "MOBILE" values together with
                            // the URN, the new OTP and the mobile number to the model's SMS
                            // content call.
                            List<SmsBO> ContentPart = await objMHR.getSMSContent("MHR", "DOWNLOAD", "MOBILE", _urn, otp, _MobileNo);
                            // When several rows come back, the loop leaves smsInsertStatus holding
                            // the InsertStatus of the last one.
                            if (ContentPart != null && ContentPart.Count > 0)
                            {
                                foreach (SmsBO smsData in ContentPart)
                                {
                                    smsInsertStatus = smsData.InsertStatus;
                                }
                            }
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
                // Ends the busy state that GetMHRData turned on. This runs whether or not rows
                // were found, because the captcha branch always calls GetMHRData.
                IsBusy = false;
            }
            else
            {
                // On a mismatch nothing is fetched and the captcha is not replaced; the refresh
                // command is the way to get a new one.
                DisplayCaptchaMismatch();
            }
        }

        /// <summary>
        /// Checks the URN, mobile, captcha and OTP fields in that order and stops at the first
        /// failure. On success it reveals the grid.
        /// </summary>
        public void OnSubmit()
        {
            Helper Hlpr = new Helper();

            if (string.IsNullOrEmpty(_urn))
            {
                //Function for the 'URN is Empty'
                DisplaySearchEmptyPrompt();
                return;
            }
            if (!string.IsNullOrEmpty(_urn))
            {
                //Function for the 'Space at Start and End of "URN" should no be processed'
                if (_urn.Trim().Length > 0 && (_urn.Trim().Length != 22))
                {
                    //Function for the 'URN Length is Invalid'
                    DisplayUrnLengthPrompt();
                    return;
                }
                if (_urn.Trim().Length == 22 && (!Hlpr.IsNumeric(_urn.Trim())))
                {
                    DisplayUrnNumericPrompt();
                    return;
                }
            }

            if (string.IsNullOrEmpty(_MobileNo))
            {
                //Function for the 'Mobile Number is Empty'
                DisplayMobileEmptyPrompt();
                return;
            }
            if (!string.IsNullOrEmpty(_MobileNo))
            {
                //Function for the 'Space at Start and End of "Mobile Number" should no be processed'
                if (_MobileNo.Trim().Length > 0 && (_MobileNo.Trim().Length != 10))
                {
                    //Function for the 'Mobile Number Length is Invalid'
                    DisplayMobileLengthPrompt();
                    return;
                }
                if (_MobileNo.Trim().Length == 10 && (!Hlpr.IsNumeric(_MobileNo.Trim())))
                {
                    DisplayMobileNumericPrompt();
                    return;
                }
            }

            // Only the captcha's length is checked here. Its comparison with the stored captcha
            // happens in OnGenerateOTPCommand.
            if (string.IsNullOrEmpty(_Captcha))
            {
                //Function for the 'Captcha is Empty'
                DisplayCaptchaEmptyPrompt();
                return;
            }
            if (!string.IsNullOrEmpty(_Captcha))
            {
                //Function for the 'Space at Start and End of "Captcha" should no be processed'
                if (_Captcha.Trim().Length > 0 && (_Captcha.Trim().Length != 4))
                {
                    //Function for the 'Captcha Length is Invalid'
                    DisplayCaptchaLengthPrompt();
                    return;
                }
            }

            // The OTP must be non-empty and trim to exactly 4 characters before it is compared
            // with the stored one.
            if (string.IsNullOrEmpty(_OTP))
            {
                //Function for the 'OTP is Empty'
                DisplayOTPEmptyPrompt();
                return;
            }
            if (!string.IsNullOrEmpty(_OTP))
            {
                //Function for the 'Space at Start and End of "OTP" should no be processed'
                if (_OTP.Trim().Length > 0 && (_OTP.Trim().Length != 4))
                {
                    //Function for the 'OTP Length is Invalid'
                    DisplayOTPLengthPrompt();
                    return;
                }
            }

            // Without a prior Generate OTP there is no stored entry, so OTPMatch stays empty. A
            // 4-character input then never matches, and the mismatch prompt shows.
            String OTPMatch = String.Empty;
            if (Xamarin.Forms.Application.Current.Resources.ContainsKey("MHROTP"))
            {
                OTPMatch = (string)Application.Current.Resources["MHROTP"];
            }

            // This is an exact comparison of the untrimmed input, so "1234 " fails even though it
            // passed the length check.
            if (OTPMatch.Equals(_OTP))
            {
                IsGridVisible = true;
            }
            else
            {
                DisplayOTPMismatch();
            }
        }

        #endregion "FUNCTIONS"

        /// <summary>
        /// Fetches the MHR rows for the current URN on a worker thread and returns the task, so
        /// OnGenerateOTPCommand can await it before it reads DataFound. It turns IsBusy on, but
        /// leaves turning it off to its caller.
        /// </summary>
        private Task GetMHRData()
        {
            // Clearing the flag before the fetch means it ends up present only if this lookup
            // returns rows.
            if (Xamarin.Forms.Application.Current.Resources.ContainsKey("DataFound"))
            {
                //Remove the 'DataFound' flag from the Resource Dictonary
                Application.Current.Resources.Remove("DataFound");
            }

            IsBusy = true;
            return Task.Run(async () =>
            {
                try
                {
                    MHRDownloadModel objMHR = new MHRDownloadModel();
                    List<MhrDownloadBO> MHRData = await objMHR.GetMhrDownloadData(_urn);
                    // A null or empty result means the URN was not found: the flag stays unset and
                    // the not-found prompt shows on the main thread.
                    if (MHRData != null && MHRData.Count > 0)
                    {
                        if (!Xamarin.Forms.Application.Current.Resources.ContainsKey("DataFound"))
                        {
                            Xamarin.Forms.Application.Current.Resources.Add("DataFound", "Y");
                        }
                        // Items is bound to the grid, so this URN's rows replace the old ones on the main thread.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Items.Clear();
                            foreach (MhrDownloadBO mhrData in MHRData)
                            {
                                Items.Add(mhrData);
                            }
                        });
                    }
                    else
                    {
                        // After a not-found result, Items keeps the previous rows. The grid stays
                        // hidden, though, because the caller sets IsGridVisible to false.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DisplayUrnNotFound();
                        });
                    }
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
    }

    #region "Member Search View Model"

    /// <summary>
    /// Searches a member by URN, ration card or mobile number and shows the primary member, the
    /// dependents, the pre-authorisations and the claims, one section at a time.
    /// </summary>
    class MemberSearchViewModel : INotifyPropertyChanged
    {
        #region "Constructor"

        /// <summary>
        /// Keeps the page's navigation and creates the four collections the sections bind to. Each
        /// section command passes the current row count of its collection; the lambdas read that
        /// count when the button is pressed, not when the command is built.
        /// </summary>
        public MemberSearchViewModel(INavigation navigation)
        {
            Navigation = navigation;
            mainItems = new ObservableCollection<MemberSearchBO>();
            Items = new ObservableCollection<MemberSearchBO>();
            preauthItems = new ObservableCollection<MemberSearchPreauthBO>();
            claimsItems = new ObservableCollection<MemberSearchClaimsBO>();

            SubmitCommand = new Command(OnSubmit);
            // Each call to ShowSection turns exactly one of the four visibility flags on and the
            // other three off.
            MemberCommand = new Command(() => ShowSection(mainItems.Count, true, false, false, false));
            DependentCommand = new Command(() => ShowSection(Items.Count, false, true, false, false));
            PreauthCommand = new Command(() => ShowSection(preauthItems.Count, false, false, true, false));
            ClaimsCommand = new Command(() => ShowSection(claimsItems.Count, false, false, false, true));
        }

        #endregion "Constructor"

        #region "Event and Property Changed"

        /// <summary>
        /// Starting with an empty delegate means PropertyChanged is never null, so every setter
        /// below raises it directly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Callbacks the page must assign before use; each one is invoked without a null check.
        /// </summary>
        public Action DisplayNoInternetExcepitonPrompt;

        public Action DisplayNetworkTimeoutExceptionPrompt;

        public Action DisplayExceptionPrompt;

        public Action DisplaySearchEmptyPrompt;

        public Action DisplayUrnLengthPrompt;

        public Action DisplayUrnNumericPrompt;

        public Action DisplayMobileNoLengthPrompt;

        public Action DisplayMobileNoNumericPrompt;

        public Action DisplayUrnNotFound;

        public Action DisplayNoDataPrompt;

        #endregion "Event and Property Changed"

        #region "Declaration"

        /// <summary>
        /// Backing fields read directly by OnSubmit and GetMemberData.
        /// </summary>
        private string _urn;
        private string _rationCard;
        private string _mobileNo;
        private bool _isBusy;
        private bool _isHeaderVisible;
        private bool _isMainVisible;
        private bool _isDependentVisible;
        private bool _isPreauthVisible;
        private bool _isClaimsVisible;

        #endregion "Declaration"

        #region "Property"

        public INavigation Navigation { get; set; }

        /// <summary>
        /// The primary member alone goes here, while Items receives every other member returned,
        /// the dependents.
        /// </summary>
        public ObservableCollection<MemberSearchBO> mainItems { get; set; }

        public ObservableCollection<MemberSearchBO> Items { get; set; }

        public ObservableCollection<MemberSearchPreauthBO> preauthItems { get; set; }

        public ObservableCollection<MemberSearchClaimsBO> claimsItems { get; set; }

        public string URN
        {
            get { return _urn; }
            set { _urn = value; PropertyChanged(this, new PropertyChangedEventArgs("URN")); }
        }

        public string RationCard
        {
            get { return _rationCard; }
            set { _rationCard = value; PropertyChanged(this, new PropertyChangedEventArgs("RationCard")); }
        }

        public string MobileNo
        {
            get { return _mobileNo; }
            set { _mobileNo = value; PropertyChanged(this, new PropertyChangedEventArgs("MobileNo")); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; PropertyChanged(this, new PropertyChangedEventArgs("IsBusy")); }
        }

        public bool IsHeaderVisible
        {
            get { return _isHeaderVisible; }
            set { _isHeaderVisible = value; PropertyChanged(this, new PropertyChangedEventArgs("IsHeaderVisible")); }
        }

        public bool IsMainVisible
        {
            get { return _isMainVisible; }
            set { _isMainVisible = value; PropertyChanged(this, new PropertyChangedEventArgs("IsMainVisible")); }
        }

        public bool IsDependentVisible
        {
            get { return _isDependentVisible; }
            set { _isDependentVisible = value; PropertyChanged(this, new PropertyChangedEventArgs("IsDependentVisible")); }
        }

        public bool IsPreauthVisible
        {
            get { return _isPreauthVisible; }
            set { _isPreauthVisible = value; PropertyChanged(this, new PropertyChangedEventArgs("IsPreauthVisible")); }
        }

        public bool IsClaimsVisible
        {
            get { return _isClaimsVisible; }
            set { _isClaimsVisible = value; PropertyChanged(this, new PropertyChangedEventArgs("IsClaimsVisible")); }
        }

        public ICommand SubmitCommand { get; protected set; }

        public ICommand MemberCommand { get; protected set; }

        public ICommand DependentCommand { get; protected set; }

        public ICommand PreauthCommand { get; protected set; }

        public ICommand ClaimsCommand { get; protected set; }

        #endregion "Property"

        #region "Function"

        /// <summary>
        /// At least one of URN, ration card and mobile must be given. A URN that is present must
        /// trim to 22 characters that Hlpr.IsNumeric accepts, and a mobile that is present must
        /// trim to 10. The ration card is passed on without any check.
        /// </summary>
        public void OnSubmit()
        {
            Helper Hlpr = new Helper();

            // An empty-search prompt appears only when all three fields are empty; any one field
            // filled is enough to search.
            if (string.IsNullOrEmpty(_urn) && string.IsNullOrEmpty(_rationCard) && string.IsNullOrEmpty(_mobileNo))
            {
                DisplaySearchEmptyPrompt();
                return;
            }
            if (!string.IsNullOrEmpty(_urn))
            {
                if (_urn.Trim().Length != 22)
                {
                    DisplayUrnLengthPrompt();
                    return;
                }
                if (!Hlpr.IsNumeric(_urn.Trim()))
                {
                    DisplayUrnNumericPrompt();
                    return;
                }
            }
            if (!string.IsNullOrEmpty(_mobileNo))
            {
                if (_mobileNo.Trim().Length != 10)
                {
                    DisplayMobileNoLengthPrompt();
                    return;
                }
                if (!Hlpr.IsNumeric(_mobileNo.Trim()))
                {
                    DisplayMobileNoNumericPrompt();
                    return;
                }
            }
            // Starts the fetch without waiting for it. Results and errors come back through the
            // main thread.
            this.GetMemberData();
        }

        /// <summary>
        /// Shows one section alone; a section with no rows shows the no-data prompt instead.
        /// </summary>
        private void ShowSection(int count, bool main, bool dependent, bool preauth, bool claims)
        {
            // When the chosen section has no rows, the prompt shows and the current visibility
            // flags stay as they were.
            if (count == 0)
            {
                DisplayNoDataPrompt();
                return;
            }
            IsMainVisible = main;
            IsDependentVisible = dependent;
            IsPreauthVisible = preauth;
            IsClaimsVisible = claims;
        }

        /// <summary>
        /// Resets the page, then loads in sequence on a worker thread: the members, the primary
        /// member's remaining sum insured, and the primary's pre-authorisations and claims. It
        /// fills the collections in one main-thread call and ends with the member section shown.
        /// </summary>
        private void GetMemberData()
        {
            IsBusy = true;
            IsHeaderVisible = false;
            // The collections and flags are cleared on the calling thread before the fetch, so an
            // earlier search's rows never mix with the new ones.
            mainItems.Clear();
            Items.Clear();
            preauthItems.Clear();
            claimsItems.Clear();
            IsMainVisible = IsDependentVisible = IsPreauthVisible = IsClaimsVisible = false;
            // The search values are copied into locals, so edits to the entries while the fetch
            // runs do not change this query.
            string urn = _urn, card = _rationCard, mobile = _mobileNo;
            Task.Run(async () =>
            {
                try
                {
                    MemberSearchModel objModel = new MemberSearchModel();
                    List<MemberSearchBO> members = await objModel.GetMemberDetails(urn, card, mobile);
                    if (members == null || members.Count == 0)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            IsBusy = false;
                            DisplayUrnNotFound();
                        });
                        return;
                    }
                    // The primary is the first member whose ISPRIMARY is "Y". If none has it, the
                    // first member returned is used. Its URN and IdCardNo key all the later
                    // lookups.
                    MemberSearchBO primary = members.FirstOrDefault(m => m.ISPRIMARY == "Y") ?? members[0];
                    // The remaining amount is computed from the first BSI row only. A value that
                    // fails to parse counts as 0. For example, SumInsuredAmt "50000" and
                    // ApprovedAmt "12500.50" give RemSumInsured "37499.50".
                    List<MemberSearchBsiBO> bsi = await objModel.getSearchBsiDetails(primary.URN, primary.IdCardNo);
                    if (bsi != null && bsi.Count > 0)
                    {
                        decimal sumInsured, approved;
                        decimal.TryParse(bsi[0].SumInsuredAmt, out sumInsured);
                        decimal.TryParse(bsi[0].ApprovedAmt, out approved);
                        primary.RemSumInsured = (sumInsured - approved).ToString();
                    }
                    // The two lookups run one after the other. An exception from either one skips
                    // filling the collections, and the catch blocks below handle it.
                    List<MemberSearchPreauthBO> preauths = await objModel.GetPreauthDetails(primary.URN, primary.IdCardNo);
                    List<MemberSearchClaimsBO> claims = await objModel.GetClaimsDetails(primary.URN, primary.IdCardNo);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        foreach (MemberSearchBO member in members)
                        {
                            // This is a reference comparison, so only the exact object picked as
                            // primary goes to mainItems, even if another member has equal data.
                            if (member == primary)
                                mainItems.Add(member);
                            else
                                Items.Add(member);
                        }
                        // A null pre-authorisation or claims list is treated as empty, so its
                        // section later shows the no-data prompt.
                        foreach (MemberSearchPreauthBO preauth in preauths ?? new List<MemberSearchPreauthBO>())
                            preauthItems.Add(preauth);
                        foreach (MemberSearchClaimsBO claim in claims ?? new List<MemberSearchClaimsBO>())
                            claimsItems.Add(claim);
                        IsHeaderVisible = true;
                        // mainItems always holds the primary at this point, so the member section
                        // is the one shown after every successful search.
                        ShowSection(mainItems.Count, true, false, false, false);
                        IsBusy = false;
                    });
                }
                catch (NoInternetExcepiton)
                {
                    // Each failure path clears IsBusy before it shows its prompt, so the busy
                    // indicator never outlives the fetch.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = false;
                        DisplayNoInternetExcepitonPrompt();
                    });
                }
                catch (NetworkTimeoutException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = false;
                        DisplayNetworkTimeoutExceptionPrompt();
                    });
                }
                catch (Exception)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = false;
                        DisplayExceptionPrompt();
                    });
                }
            });
        }

        #endregion "Function"
    }

    #endregion "Member Search View Model"

    #region "Multiple Speciality View Model"

    /// <summary>
    /// To get the Contact Data for the "Search" and Display it to the Listview
    /// </summary>
    class MultipleSpecialityViewModel : INotifyPropertyChanged
    {
        #region "Constructor"

        /// <summary>
        /// Starts a load with an empty search text as soon as the view model is created. Items must
        /// exist before that load, because its results are added to that collection.
        /// </summary>
        public MultipleSpecialityViewModel()
        {
            items = new ObservableCollection<ContactBo>();
            Items = new ObservableCollection<ContactBo>();
            this.GetContactData("");

            SubmitCommand = new Command(OnSubmit);
        }

        #endregion "Constructor"

        #region "Event and Property Changed"

        /// <summary>
        /// Starting with an empty delegate means PropertyChanged is never null, so the setters call
        /// it directly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public Action DisplayNoInternetExcepitonPrompt;

        public Action DisplayNetworkTimeoutExceptionPrompt;

        public Action DisplayExceptionPrompt;

        public Action DisplaySearchEmptyPrompt;

        public Action DisplaySearchLengthPrompt;

        public Action DisplayNoDataPrompt;

        #endregion "Event and Property Changed"

        #region "Declaration"

        /// <summary>
        /// Items is the collection the list binds to. Its setter raises no change notification, so
        /// results are loaded by clearing it and adding rows.
        /// </summary>
        private ObservableCollection<ContactBo> items;
        private string _search;
        private bool _isBusy;
        #endregion "Declration"

        #region "Property"

        public ObservableCollection<ContactBo> Items
        {
            get { return items; }
            set
            {
                items = value;
            }
        }

        public string Search
        {
            get { return _search; }
            set
            {
                _search = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Search"));
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                PropertyChanged(this, new PropertyChangedEventArgs("IsBusy"));
            }
        }

        public ICommand SubmitCommand { get; protected set; }

        #endregion "Property"

        #region "Function"

        /// <summary>
        /// Function to Fetch the Speciality Information based on the "Entered" Search text.
        /// </summary>
        private void GetContactData(String _search)
        {
            // The parameter hides the field of the same name, so the query uses the text passed
            // in: an empty string from the constructor, the untrimmed entry from OnSubmit.
            IsBusy = true;
            Task.Run(async () =>
            {
                try
                {
                    List<ContactBo> contacts = await new ContactModel().GetMultipleSpeciality(_search);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The old rows are cleared before results are checked, so a search that
                        // finds nothing leaves an empty list along with the prompt.
                        Items.Clear();
                        if (contacts != null && contacts.Count > 0)
                        {
                            foreach (ContactBo contact in contacts)
                            {
                                Items.Add(contact);
                            }
                        }
                        else
                        {
                            // This posts the prompt as a further main-thread call, queued after
                            // the current one, so IsBusy is already false when the prompt shows.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                DisplayNoDataPrompt();
                            });
                        }
                        IsBusy = false;
                    });
                }
                catch (NoInternetExcepiton)
                {
                    // Each failure path clears IsBusy and shows its own prompt, leaving the list
                    // as it was.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = false;
                        DisplayNoInternetExcepitonPrompt();
                    });
                }
                catch (NetworkTimeoutException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = false;
                        DisplayNetworkTimeoutExceptionPrompt();
                    });
                }
                catch (Exception)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = false;
                        DisplayExceptionPrompt();
                    });
                }
            });
        }

        /// <summary>
        /// Searches only with text of at least 3 characters after trimming.
        /// </summary>
        public void OnSubmit()
        {
            // IsNullOrWhiteSpace rejects text made only of spaces before the length check runs.
            if (string.IsNullOrWhiteSpace(_search))
            {
                //Function for the 'Entered Search is Nothing'
                DisplaySearchEmptyPrompt();
                return;
            }
            // Length is measured after trimming. For example, "  ab " trims to 2 and shows the
            // length prompt, while "ab c" is 4 and is searched.
            if (!string.IsNullOrEmpty(_search))
            {
                //Function for the 'Space at Start and End of "Search" should no be processed'
                if (_search.Trim().Length > 0 && (_search.Trim().Length < 3))
                {
                    //Function for the 'Search Length is Small'
                    DisplaySearchLengthPrompt();
                    return;
                }
            }
            // The untrimmed text is passed on, so any leading or trailing spaces reach the
            // speciality query.
            this.GetContactData(_search);
        }

        #endregion "Function"
    }
}
#endregion "Multiple Speciality"
