/*
 * Searches contacts and shows them in a bound list. The constructor loads with an empty search
 * string, and the submit command reloads with the user's text once that text passes validation.
 * Results come from ContactModel.GetDPO on a background task and are copied into Items on the main
 * thread, and failures are reported through view-supplied Actions.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using QUABETO.Beneficiary.Model;
using QUABETO.MOBILE_COMMON;
using Xamarin.Forms;

namespace QUABETO.Beneficiary.ViewModels
{
    class SampleGridViewModel : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// These are called without a null check, and the constructor starts a load at once, so the
        /// failure prompts should be assigned before that load can finish.
        /// </summary>
        public Action DisplayNoInternetExcepitonPrompt;
        public Action DisplayNetworkTimeoutExceptionPrompt;
        public Action DisplayExceptionPrompt;
        public Action DisplaySearchEmptyPrompt;
        public Action DisplaySearchLengthPrompt;

        private string _search;
        private ObservableCollection<ContactBo> items;

        public string Search
        {
            get { return _search; }
            set { _search = value; PropertyChanged(this, new PropertyChangedEventArgs("Search")); }
        }
        /// <summary>
        /// <para> get and set SubmitCommand</para>
        /// </summary>
        public ICommand SubmitCommand { get; protected set; }

        /// <summary>
        /// get and set Item
        /// </summary>
        public ObservableCollection<ContactBo> Items
        {
            // The setter raises no change notification, so the view follows the list through the
            // collection's own events. GetContactData therefore clears and refills the same
            // instance instead of assigning a new one.
            get { return items; }
            set
            {
                items = value;
            }
        }

        #endregion
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// initiator for SampleGridViewModel
        /// </summary>
        public SampleGridViewModel()
        {
            items = new ObservableCollection<ContactBo>();
            Items = new ObservableCollection<ContactBo>();
            GetContactData("");

            SubmitCommand = new Command(OnSubmit);
        }
        /// <summary>
        ///<para> Action for SubmitCommand</para>
        /// </summary>
        public void OnSubmit()
        {
            // Text of only whitespace shows the empty prompt, and text whose trimmed length is 1
            // or 2 shows the length prompt. For example, " ab " trims to "ab", 2 characters, and
            // is refused, while "abc" is searched.
            if (string.IsNullOrWhiteSpace(_search))
            {
                DisplaySearchEmptyPrompt();
                return;
            }
            if (!string.IsNullOrEmpty(_search))
            {
                if (_search.Trim().Length > 0 && _search.Trim().Length < 3)
                {
                    DisplaySearchLengthPrompt();
                    return;
                }

            }
            // The search uses the untrimmed text.
            GetContactData(_search);

        }

        /// <summary>
        /// The parameter, not the field of the same name, is the search term sent to GetDPO.
        /// </summary>
        private void GetContactData(string _search)
        {
            Task.Run(async () =>
            {
                try
                {
                    ContactModel objConatct = new ContactModel();
                    var contacts = await objConatct.GetDPO(_search);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Clearing first means a null or empty result leaves the list empty
                        // instead of still showing the previous results.
                        Items.Clear();
                        if (contacts != null)
                        {
                            if (contacts.Count > 0)
                            {
                                foreach (ContactBo obj in contacts)
                                {
                                    Items.Add(obj);
                                }
                            }

                        }
                    });
                }
                catch (NoInternetExcepiton ex)
                {
                    // Each failure type gets its own prompt, and the list keeps whatever it held
                    // before the failed call, since clearing happens only on the success path.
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
