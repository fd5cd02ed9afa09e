/*
 * Loads diagnostic centres for a chosen district and optional search text through
 * ContactModel.GetDiagnosticCenters, and exposes them in Items. The district list comes from
 * Helper.getDistrict. Picking a district fetches at once through the SelectedDistrict setter,
 * while SubmitCommand repeats the fetch with the current district and Search. GetCenterData
 * replaces the key "SD" with an empty code, and it sends no request when both the code and the
 * search are empty. The request runs on a worker task, and Items, IsBusy and the prompts are
 * updated on the main thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;
using QUABETO.MOBILE_COMMON;
using System.Collections.ObjectModel;
using System.Windows.Input;
using QUABETO.Beneficiary.Model;
using System.Threading.Tasks;
using Plugin.Messaging;

namespace QUABETO.Beneficiary.ViewModels
{
    class DiagnosticCentersViewModel : INotifyPropertyChanged
    {
        
        /// <summary>
        /// Set by the view and invoked without a null check.
        /// </summary>
        public Action DisplayNoInternetExcepitonPrompt;
        public Action DisplayNetworkTimeoutExceptionPrompt;
        public Action DisplayExceptionPrompt;
        public Action DisplaySearchEmptyPrompt;
        public Action DisplaySearchLengthPrompt;
        public Action DisplayNoDataPrompt;

        ObservableCollection<DiagnosticCentersBO> items;
        /// <summary>
        /// The setter raises no notification, so bound views follow changes only through this
        /// collection's own events.
        /// </summary>
        public ObservableCollection<DiagnosticCentersBO> Items
        {
            get { return items; }
            set { items = value; }
        }
        public List<DistrictName> DistrictList { get; set; }
        private DistrictName _selecteddistrict { get; set; }
        public DistrictName SelectedDistrict
        {
            get
            {
                return _selecteddistrict;
            }
            set
            {
                // Only a value that differs from the current one triggers a fetch, and no
                // PropertyChanged is raised for this property.
                if (_selecteddistrict != value)
                {
                    _selecteddistrict = value;
                    // Reads the new district back through the getter and passes the current
                    // Search, which may still be null.
                    GetCenterData(SelectedDistrict.Key, _search);
                }
            }
        }
        private string _search = null;
        public string Search
        {
            get
            {
                return _search;
            }
            set
            {
                _search = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Search"));
            }
        }
        private bool _isBusy = false;
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                PropertyChanged(this, new PropertyChangedEventArgs("IsBusy"));
            }
        }
        public ICommand SubmitCommand { get; protected set; }
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public DiagnosticCentersViewModel()
        {
            items = new ObservableCollection<DiagnosticCentersBO>();
            Items = new ObservableCollection<DiagnosticCentersBO>();
            DistrictList = Helper.getDistrict();
            // Needs at least one district. Assigning it runs the setter, which fetches with a null
            // search, so no request goes out if this entry's key is "SD".
            SelectedDistrict = DistrictList[0];
            SubmitCommand = new Xamarin.Forms.Command(OnSubmit);
        }
        public void OnSubmit()
        {
            // Unlike the contact searches, no blank or length check applies here; the term goes
            // straight to GetCenterData.
            GetCenterData(SelectedDistrict.Key, _search);
        }

        private void GetCenterData(string dist_code, string _search)
        {
            // Example: key "SD" with search "lab" sends an empty district code and "lab".
            if (dist_code.Equals("SD"))
                dist_code = "";
            // Returns before IsBusy is set, so a skipped fetch leaves no busy state. IsNullOrEmpty
            // lets a search made only of spaces through, so "SD" with "  " still sends a request.
            if (string.IsNullOrEmpty(_search) && dist_code.Length == 0)
            {
                return;
            }
            IsBusy = true;
            Task.Run(async () => {
                try
                {
                    ContactModel cont = new ContactModel();
                    var centers = await cont.GetDiagnosticCenters(dist_code,_search);
                    // The whole list is replaced in one main-thread block, so overlapping requests
                    // never interleave their results.
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        Items.Clear();
                        if (centers != null && centers.Count > 0)
                        {
                            foreach (DiagnosticCentersBO bo in centers)
                            {
                                Items.Add(bo);

                            }
                        }
                        else
                        {
                            // Queued behind the current block, so the prompt shows after IsBusy
                            // has been cleared.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                DisplayNoDataPrompt();
                            });
                        }
                        IsBusy = false;
                    });
                }
                catch (NoInternetExcepiton netEx)
                {
                    // Specific exceptions are matched before Exception, and on any failure the
                    // previous centres stay in Items.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = false;
                        DisplayNoInternetExcepitonPrompt();
                    });
                }
                catch (NetworkTimeoutException ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = false;
                        DisplayNetworkTimeoutExceptionPrompt();
                    });
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = false;
                        DisplayExceptionPrompt();
                    });
                }
            });
        }
    }
}
