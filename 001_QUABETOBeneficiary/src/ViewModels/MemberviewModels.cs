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
    class MHRDownloadViewModel : INotifyPropertyChanged
    {
        #region Constructor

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
            items = new ObservableCollection<MhrDownloadBO>();
            Items = new ObservableCollection<MhrDownloadBO>();

            // Commands bound to the page's buttons.
            SubmitCommand = new Command(OnSubmit);
            DownloadCommand = new Command(OnDownload);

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
                StringBuilder cpthca = new StringBuilder();
                for (int i = 0; i < 4; i++)
                {
                    // append the letters to captcha
                    cpthca.Append(chars[random.Next(chars.Length)]);
                }
                CreateCaptcha = cpthca.ToString();
                if (!Xamarin.Forms.Application.Current.Resources.ContainsKey("MHRCaptcha"))
                {
                    Xamarin.Forms.Application.Current.Resources.Add("MHRCaptcha", cpthca.ToString());
                }
            }
            catch
            {
                throw;
            }
            try
            {
                DependencyService.Get<IDownload>().GetData();
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region "Event and Property Changed"

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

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

        public ObservableCollection<MhrDownloadBO> Items
        {
            get { return items; }
            set {
                items = value;
            }
        }

        MhrDownloadBO _selectedUser;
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

        void HandleSelectedItem()
        {
            DependencyService.Get<IDownload>().DownloadFile(Utils.CLSURL, SelectedUser.DischargeFile, true,"","CLAIMS");
            DependencyService.Get<IDownload>().OpenFile(SelectedUser.DischargeFile);
        }
        
        #region FUNCTIONS

        public void OnDownload()
        {
            if (string.IsNullOrEmpty(_urn))
            {
                //Function for the 'URN is Empty'
                DisplaySearchEmptyPrompt();
                return;
            }
        }

        public void OnRefreshCommand()
        {
            Application.Current.Resources.Remove("MHRCaptcha");
            Random random = new Random();
            const string chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
            //Append the Characters.
            StringBuilder cpthca = new StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                // append the letters to captcha
                cpthca.Append(chars[random.Next(chars.Length)]);
            }
            CreateCaptcha = cpthca.ToString();
            if (!Xamarin.Forms.Application.Current.Resources.ContainsKey("MHRCaptcha"))
            {
                Xamarin.Forms.Application.Current.Resources.Add("MHRCaptcha", cpthca.ToString());
            }
        }

        public void OnGenerateOTPCommand()
        {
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
            String CaptchaMatch = String.Empty;
            if (Xamarin.Forms.Application.Current.Resources.ContainsKey("MHRCaptcha"))
            {
                CaptchaMatch = (string)Application.Current.Resources["MHRCaptcha"];
            }

            if (CaptchaMatch.Equals(_Captcha))
            {
                this.GetMHRData();
                IsGridVisible = false;
                String DataMatch = String.Empty;
                if (Xamarin.Forms.Application.Current.Resources.ContainsKey("DataFound"))
                {
                    DataMatch = (string)Application.Current.Resources["DataFound"];
                }

                if (DataMatch.Equals("Y"))
                {
                    char[] chars = "123456789".ToCharArray();
                    int size = 4;
                    String otp = String.Empty;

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
                    if (!Xamarin.Forms.Application.Current.Resources.ContainsKey("MHROTP"))
                    {
                        Xamarin.Forms.Application.Current.Resources.Add("MHROTP", otp.ToString());
                    }
                    IsEnable = false;
                    IsEnable1 = true;
                    String smsInsertStatus = String.Empty;
                    Task.Run(async () =>
                    {
                        try
                        {
                            MHRDownloadModel objMHR = new MHRDownloadModel();
                            List<SmsBO> ContentPart = await objMHR.getSMSContent("MHR", "DOWNLOAD", "MOBILE", _urn, otp.ToString(), _MobileNo);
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
                    }).Wait();
                }
                IsBusy = false;
            }
            else
            {
                DisplayCaptchaMismatch();
            }
        }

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

            String OTPMatch = String.Empty;
            if (Xamarin.Forms.Application.Current.Resources.ContainsKey("MHROTP"))
            {
                OTPMatch = (string)Application.Current.Resources["MHROTP"];
            }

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

        private void GetMHRData()
        {
            if (Xamarin.Forms.Application.Current.Resources.ContainsKey("DataFound"))
            {
                //Remove the 'DataFound' flag from the Resource Dictonary
                Application.Current.Resources.Remove("DataFound");
            }

            IsBusy = true;
            Task.Run(async () =>
            {
                try
                {
                    MHRDownloadModel objMHR = new MHRDownloadModel();
                    List<MhrDownloadBO> MHRData = await objMHR.GetMhrDownloadData(_urn);
                    if (MHRData != null && MHRData.Count > 0)
                    {
                        foreach (MhrDownloadBO mhrData in MHRData)
                        {
                            Items.Add(mhrData);
                            if (!Xamarin.Forms.Application.Current.Resources.ContainsKey("DataFound"))
                            {
                                Xamarin.Forms.Application.Current.Resources.Add("DataFound", "Y");
                            }
                        }
                        
                    }
                    else
                    {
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
            }).Wait();
        }
    }

    #region "Multiple Speciality View Model"

    /// <summary>
    /// To get the Contact Data for the "Search" and Display it to the Listview
    /// </summary>
    class MultipleSpecialityViewModel : INotifyPropertyChanged
    {
        #region "Constructor"

        public MultipleSpecialityViewModel()
        {
            items = new ObservableCollection<ContactBo>();
            Items = new ObservableCollection<ContactBo>();
            this.GetMemberData("");

            SubmitCommand = new Command(OnSubmit);
        }

        #endregion "Constructor"

        #region "Event and Property Changed"

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public Action DisplayNoInternetExcepitonPrompt;

        public Action DisplayNetworkTimeoutExceptionPrompt;

        public Action DisplayExceptionPrompt;

        public Action DisplaySearchEmptyPrompt;

        public Action DisplaySearchLengthPrompt;

        public Action DisplayNoDataPrompt;

        #endregion "Event and Property Changed"

        #region "Declaration"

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
        private void GetMemberData(String _search)
        {
            IsBusy = true;
            Task.Run(async () =>
            {
                try
                {
                    Items.Clear();
                    List<ContactBo> objMembSearch = await new ContactModel().GetMultipleSpeciality(_search);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (objMembSearch != null && objMembSearch.Count > 0)
                        {
                            foreach (ContactBo name in objMembSearch)
                            {
                                Items.Add(name);
                            }
                        }
                        else
                        {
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

        public void OnSubmit()
        {
            //Create an Instance for the Helper Class to Access the Functions, Initializations and Property
            Helper Hlpr = new Helper();

            if (string.IsNullOrEmpty(_search))
            {
                //Function for the 'Entered Search is Nothing'
                DisplaySearchEmptyPrompt();
                return;
            }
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
            this.GetMemberData(_search);
        }

        #endregion "Function"
    }
}
#endregion "Multiple Speciality"
