/*
 * Lists contacts returned by ContactModel.GetDPO in an ObservableCollection for the page to bind.
 * A load with an empty filter begins as soon as the view model is built; later searches go through
 * OnSubmit, which checks the Search text before reloading. GetContactData does the fetch on a
 * background task and hands the result to the main thread, where Items is refilled, IsBusy is
 * cleared and the matching Action callback reports no data or the failure kind.
 */
using QUABETO.Beneficiary.Model;
using QUABETO.MOBILE_COMMON;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace QUABETO.Beneficiary.ViewModels
{
    class ContactDPOViewModel : INotifyPropertyChanged
    {
        #region Callback
        public Action DisplayNoInternetExcepitonPrompt;
        public Action DisplayNetworkTimeoutExceptionPrompt;
        public Action DisplayExceptionPrompt;
        public Action DisplaySearchEmptyPrompt;
        public Action DisplaySearchLengthPrompt;
        public Action DisplayNoDataPrompt;
        #endregion
        /// <summary>
        /// After construction the same collection instance stays in place, and updates happen by
        /// clearing and adding so the bound list sees ObservableCollection's collection events. The
        /// Items setter itself raises no property change.
        /// </summary>
        ObservableCollection<ContactBo> items;

        public ObservableCollection<ContactBo> Items
        {
            get { return items; }
            set { items = value; }
        }

        private string _search;
        public string Search
        {
            get { return _search; }
            set { _search = value; PropertyChanged(this, new PropertyChangedEventArgs("Search")); }
        }

        bool _isBusy;
        public bool IsBusy {
            get { return _isBusy; }
            set { _isBusy = value; PropertyChanged(this, new PropertyChangedEventArgs("IsBusy")); }
        }


        public ICommand SubmitCommand { get; protected set; }
        /// <summary>
        /// The empty initial delegate lets the setters raise PropertyChanged with no subscribers
        /// attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public ContactDPOViewModel()
        {
            items = new ObservableCollection<ContactBo>();
            Items = new ObservableCollection<ContactBo>();
            // The empty string requests the unfiltered list. OnSubmit never sends an empty filter,
            // so only this call does.
            GetContactData("");
            SubmitCommand = new Command(OnSubmit);
        }
      
        public void OnSubmit()
        {
            // A null or blank search shows the empty-search prompt and makes no request.
            if (string.IsNullOrWhiteSpace(_search))
            {
                DisplaySearchEmptyPrompt();
                return;
            }

            // Blank input has already returned above, so this rejects trimmed lengths of 1 or 2.
            // For example, "  xy" is refused and "xyz" passes. The text is sent without trimming.
            if (!string.IsNullOrEmpty(_search) && _search.Trim().Length > 0 && _search.Trim().Length < 3)
            {
                DisplaySearchLengthPrompt();
                return;
            }
            GetContactData(_search);


        }

        /// <summary>
        /// The parameter hides the field of the same name, so the argument, not the bound Search,
        /// is what gets sent.
        /// </summary>
        private void GetContactData(string _search)
        {
            // Raised on the calling thread before the background work begins. Each outcome below
            // lowers it again on the main thread.
            IsBusy = true;
            Task.Run(async () =>
            {
                try
                {
                    var contacts = await new ContactModel().GetDPO(_search);

                    Device.BeginInvokeOnMainThread(() => {
                        // The old results are removed before anything is added, so an empty or
                        // null response leaves an empty list.
                        Items.Clear();
                        if (contacts != null)
                        {

                                if (contacts.Count > 0)
                                {
                                    foreach (ContactBo item in contacts)
                                    {
                                        
                                            Items.Add(item);
                                       
                                        

                                    }
                                }
                                else
                                {
                                    // Posted as a separate main thread job, so the prompt runs
                                    // only after this block, including the IsBusy reset, has
                                    // completed.
                                    Device.BeginInvokeOnMainThread(() => {
                                        DisplayNoDataPrompt();
                                    });
                                }
                            
                        }
                        
                        else
                        {
                            Device.BeginInvokeOnMainThread(() => {
                                DisplayNoDataPrompt();
                            });

                        }
                        IsBusy = false;
                    });
                }
                catch (NoInternetExcepiton ex)
                {
                    // These handlers see only exceptions from GetDPO. The UI block above runs
                    // later, outside the try. The network-specific catches precede the general one
                    // so they are matched first.
                    Device.BeginInvokeOnMainThread(() => {
                        IsBusy = false;

                        DisplayNoInternetExcepitonPrompt();

                    });
                }
                catch (NetworkTimeoutException ex)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        IsBusy = false;

                        DisplayNetworkTimeoutExceptionPrompt();

                    });
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        IsBusy = false;

                        DisplayExceptionPrompt();

                    });
                }

            });

        }

    }
}
