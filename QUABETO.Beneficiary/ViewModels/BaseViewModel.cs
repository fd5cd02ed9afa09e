/*
 * Gives view models a shared property-change notification path. IsBusy, Title and BusyText write
 * their private fields through SetProperty, which raises PropertyChanged only when the stored
 * value actually changes. SetProperty and OnPropertyChanged are protected so subclasses can route
 * their own properties through the same path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QUABETO.Beneficiary.View;
using QUABETO.Beneficiary.Model;
using QUABETO.MOBILE_COMMON;
using Plugin.Messaging;
using Encrypt;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Net.Http;
using Xamarin.Forms;

namespace QUABETO.Beneficiary.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        private string busyText = string.Empty;

        private string title = string.Empty;

        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value, "IsBusy"); }
        }
        private bool isBusy;


        public bool IsEmpty
        {
            get { return isEmpty; }
            set
            {
                isEmpty = value;
                OnEmptyChanged(this, new PropertyChangedEventArgs("IsEmpty"));
            }
        }
        private bool isEmpty;

        void OnEmptyChanged(BaseViewModel baseViewModel, PropertyChangedEventArgs e)
        {
        }

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value, "Title"); }
        }

        public string BusyText
        {
            get { return busyText; }
            set { SetProperty(ref busyText, value, "BusyText"); }
        }

        /// <summary>
        /// SetProperty
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName]string propertyName = "", Action onChanged = null)
        {
            // Compares values with the type's default equality comparer. For example, assigning
            // "Home" to a Title that already holds "Home" returns false and raises no event.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;
            backingStore = value;
            // The optional onChanged callback runs after the field is updated but before
            // PropertyChanged fires, so listeners already see anything it changed.
            if (onChanged != null)
                onChanged();
            OnPropertyChanged(propertyName);
            return true;
        }

       
        #region INotifyPropertyChanged\

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// OnPropertyChanged
        /// </summary>

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copies the handler to a local first, so a subscriber removed by another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            var changed = PropertyChanged;
            if (changed == null) return;
            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
