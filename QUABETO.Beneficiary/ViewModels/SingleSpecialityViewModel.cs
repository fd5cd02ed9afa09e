/*
 * Searches contacts by speciality and keeps the results in a bindable list. The constructor starts
 * an unfiltered load at once. OnSubmit, run through SubmitCommand, checks the Search text and then
 * reloads with it. Each load runs on a background task, and the list and IsBusy are updated on the
 * main thread. Each outcome calls one of the Display* delegates, which the view sets to show its
 * prompts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using QUABETO.Beneficiary.Model;
using QUABETO.MOBILE_COMMON;
using Xamarin.Forms;

namespace QUABETO.Beneficiary.ViewModels
{
    internal class SingleSpecialityViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Each delegate is invoked directly when its outcome occurs: no connection, timeout, any
        /// other failure, empty search, too-short search, or an empty result.
        /// </summary>
        public Action DisplayNoInternetExcepitonPrompt;
        public Action DisplayNetworkTimeoutExceptionPrompt;
        public Action DisplayExceptionPrompt;
        public Action DisplaySearchEmptyPrompt;
        public Action DisplaySearchLengthPrompt;
        public Action DisplayNoDataPrompt;
        private ObservableCollection<ContactBo> items;
        private string _search;
        private bool _isBusy;

        public SingleSpecialityViewModel()
        {
            items = new ObservableCollection<ContactBo>();
            this.Items = new ObservableCollection<ContactBo>();
            // The empty string goes straight to the model, bypassing OnSubmit's checks, so this
            // first load is unfiltered.
            GetContactData(string.Empty);
            SubmitCommand = new Command(OnSubmit);
        }

        /// <summary>
        /// The setter raises no PropertyChanged, so the view sees changes only through this
        /// collection's own add and clear notifications.
        /// </summary>
        public ObservableCollection<ContactBo> Items
        {
            get { return items; }
            set { items = value; }
        }

        public string Search
        {
            get
            {
                return _search;
            }
            set
            {
                _search = value;
                PropertyChanged(this,new System.ComponentModel.PropertyChangedEventArgs("Search"));
            }
        }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                PropertyChanged(this,new System.ComponentModel.PropertyChangedEventArgs("IsBusy"));
            }
        }

        public ICommand SubmitCommand { get; protected set; }

        /// <summary>
        /// Starting with an empty delegate lets the setters raise the event without a null check.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate{};
   
        /// <summary>
        /// Checks run in order, and the first to fail shows its prompt and stops. For example, null
        /// or "   " gives the empty prompt, " ab " trims to 2 and gives the length prompt, and
        /// "abc" searches.
        /// </summary>
        public void OnSubmit()
        {
            if(string.IsNullOrWhiteSpace(this._search))
            {
                DisplaySearchEmptyPrompt();
                return;
            }
            // The empty and all-space cases have already returned, so this only rejects text whose
            // trimmed length is 1 or 2.
            if (!string.IsNullOrEmpty(this._search) && this._search.Trim().Length > 0 && this._search.Trim().Length < 3)
            {
                DisplaySearchLengthPrompt();
                return;
            }
            GetContactData(this._search);
        }

        /// <summary>
        /// The parameter shadows the _search field, so callers decide the text; IsBusy is set here
        /// and cleared on the main thread in the success path and in each catch.
        /// </summary>
        private void GetContactData(string _search)
        {
            IsBusy = true;
            Task.Run(async () => {
                try
                {
                    #region Set members
                    ContactModel mod = new ContactModel();
                    List<ContactBo> contacts = await mod.GetSingleSpeciality(_search);
                    Device.BeginInvokeOnMainThread(() => {
                                // Clearing first makes a new search replace the old results rather
                                // than append to them; a null or empty result leaves the list
                                // empty and shows the no-data prompt.
                                Items.Clear();
                                if (contacts != null && contacts.Count > 0)
                                {
                                    foreach (ContactBo item in contacts)
                                    {
                                        Items.Add(item);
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
                    #endregion
                }
                catch(NoInternetExcepiton e)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        IsBusy = false;
                        DisplayNoInternetExcepitonPrompt();
                    });
                }
                catch(NetworkTimeoutException e)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        IsBusy = false;
                        DisplayNetworkTimeoutExceptionPrompt();
                    });
                }
                catch(Exception e)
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
