/*
 * Fetches ContactBo records through ContactModel.GetICList and exposes them in Items for a bound
 * list. A load with an empty term starts when the view model is built. Later searches go through
 * SubmitCommand to OnSubmit, which validates Search and then calls GetContactData. The model call
 * runs on a worker task, and results, IsBusy and prompts are applied on the main thread.
 */
using System;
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
    class ContactICViewModel : INotifyPropertyChanged
    {
        
        /// <summary>
        /// The view assigns these actions; none is checked for null before it is called.
        /// </summary>
        public Action DisplayNoInternetExcepitonPrompt;
        public Action DisplayNetworkTimeoutExceptionPrompt;
        public Action DisplayExceptionPrompt;
        public Action DisplaySearchEmptyPrompt;
        public Action DisplaySearchLengthPrompt;
        public Action DisplayNoDataPrompt;

        ObservableCollection<ContactBo> items;
        /// <summary>
        /// No notification is raised here, so views follow changes only through the collection's
        /// own events on this instance.
        /// </summary>
        public ObservableCollection<ContactBo> Items
        {
            get { return items; }
            set { items = value; }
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
                // Fires on every assignment, including an unchanged value, and the empty delegate
                // on the event keeps this call from meeting a null.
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
        public ContactICViewModel()
        {
            items = new ObservableCollection<ContactBo>();
            Items = new ObservableCollection<ContactBo>();
              // An empty term goes straight to GetContactData here, past the checks in OnSubmit
              // that would reject it.
              GetContactData("");
            SubmitCommand = new Xamarin.Forms.Command(OnSubmit);
        }

        public void OnSubmit()
        {
            // A null, empty or all-space term only prompts and makes no request.
            if (string.IsNullOrWhiteSpace(_search))
            {
                DisplaySearchEmptyPrompt();
                return;
            }

            // Trimmed terms of 1 or 2 characters are refused, for example "x " trims to 1.
            if (!string.IsNullOrEmpty(_search) && _search.Trim().Length > 0
                && _search.Trim().Length < 3) {
                DisplaySearchLengthPrompt();
                return;
            }

                GetContactData(_search);
        }

        /// <summary>
        /// The parameter shadows the field, so the value captured at call time is what the request
        /// sends.
        /// </summary>
        private void GetContactData(string _search)
        {
            // Raised before the worker starts, so the indicator appears immediately.
            IsBusy = true;
            Task.Run(async () => {
                try
                {
                    ContactModel cont = new ContactModel();
                    var contacts = await cont.GetICList(_search);
                    // The list is cleared and refilled in a single main-thread block; if requests
                    // overlap, the one posted last decides the contents.
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        Items.Clear();
                        if (contacts != null && contacts.Count > 0)
                        {
                            foreach (ContactBo bo in contacts)
                            {
                                Items.Add(bo);

                            }
                        }
                        else
                        {
                            // Queued behind the current block, so IsBusy is already false when the
                            // no-data prompt runs.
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
                    // Only failures from GetICList are caught here. NoInternetExcepiton and
                    // NetworkTimeoutException are matched before the general Exception, and Items
                    // is left unchanged on any failure.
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
