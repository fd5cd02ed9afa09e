/*
 * Fetches ContactBo records through ContactModel.GetDVO and exposes them in Items for binding. The
 * constructor starts a load with an empty term. After that, SubmitCommand runs OnSubmit, which
 * checks Search before calling GetContactData. The request runs on a worker task, while Items,
 * IsBusy and every prompt callback are touched only on the main thread.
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
    class ContactDVOViewModel : INotifyPropertyChanged
    {
        
        /// <summary>
        /// Callbacks supplied by the view and invoked without a null check, so each one the code
        /// reaches needs a handler before it fires.
        /// </summary>
        public Action DisplayNoInternetExcepitonPrompt;
        public Action DisplayNetworkTimeoutExceptionPrompt;
        public Action DisplayExceptionPrompt;
        public Action DisplaySearchEmptyPrompt;
        public Action DisplaySearchLengthPrompt;
        public Action DisplayNoDataPrompt;

        ObservableCollection<ContactBo> items;
        /// <summary>
        /// The setter raises no change notification, so bound views see updates only through add
        /// and clear events on the same collection instance.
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
                // Raised on every set, even when the value is unchanged; the empty delegate given
                // to the event keeps this call from meeting a null.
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
        public ContactDVOViewModel()
        {
            items = new ObservableCollection<ContactBo>();
            Items = new ObservableCollection<ContactBo>();
            // This call skips OnSubmit's checks, which would refuse an empty term, and runs before
            // SubmitCommand is assigned.
            GetContactData("");
            SubmitCommand = new Xamarin.Forms.Command(OnSubmit);
        }
        public void OnSubmit()
        {
            // A null, empty or all-space term shows a prompt and sends no request.
            if (string.IsNullOrWhiteSpace(_search))
            {
                DisplaySearchEmptyPrompt();
                return;
            }

            // A trimmed length of 1 or 2 is refused: " ab " trims to 2 and is rejected, while
            // "abc" passes.
            if (!string.IsNullOrEmpty(_search) && _search.Trim().Length > 0
                && _search.Trim().Length < 3)
            {
                DisplaySearchLengthPrompt();
                return;
            }

            GetContactData(_search);
        }

        /// <summary>
        /// The parameter hides the field, so the request uses the term passed at call time rather
        /// than a later edit of Search.
        /// </summary>
        private void GetContactData(string _search)
        {
            // Set on the calling thread before the worker starts, so the busy state shows at once.
            IsBusy = true;
            Task.Run(async () => {
                try
                {
                    ContactModel cont = new ContactModel();
                    var contacts = await cont.GetDVO(_search);
                    // Clearing and refilling happen in one main-thread block, so results from
                    // overlapping requests never mix; whichever is posted last fills the list.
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
                            // Posted again from the main thread, so the prompt runs only after
                            // this block ends and IsBusy is already false.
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
                    // Only the model call sits inside the try. The specific exceptions are caught
                    // ahead of Exception, and after any failure Items keeps its earlier contents.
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
