/*
 * Switches a page between a Tamil and an English view of the same content. The constructor shows
 * Tamil, and each command makes its own language visible and hides the other, so exactly one flag
 * is true after either command. IsBusy is raised and cleared around each switch within the same
 * synchronous call.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace QUABETO.Beneficiary.ViewModels
{
    class SalientFeaturesViewModel : INotifyPropertyChanged
    {
        #region Properties
        private bool _isTamilVisible;
        private bool _isEnglishVisible;
        private bool _isBusy;

        /// <summary>
        /// Copies the handler before the null check. Both language flags raise through here, while
        /// IsBusy invokes the event directly.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler changed = PropertyChanged;
            if (changed == null)
                return;

            changed(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// <para> get and set TamilCommand</para>
        /// </summary>
        public ICommand TamilCommand { get; protected set; }
        /// <summary>
        /// <para> get and set EnglishCommand</para>
        /// </summary>
        public ICommand EnglishCommand { get; protected set; }
        /// <summary>
        /// <para> get and set IsTamilVisible</para>
        /// </summary>
        public bool IsTamilVisible
        {
            get
            {
                return _isTamilVisible;
            }
            set
            {
                _isTamilVisible = value;
                RaisePropertyChanged("IsTamilVisible");

            }
        }
        /// <summary>
        /// <para> get and set IsEnglishVisible</para>
        /// </summary>
        public bool IsEnglishVisible
        {
            get
            {
                return _isEnglishVisible;
            }
            set
            {
                _isEnglishVisible = value;
                RaisePropertyChanged("IsEnglishVisible");
            }
        }

        /// <summary>
        /// <para> get and set IsBusy</para>
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            // Every assignment notifies, so a listener sees true and then false for each command.
            set
            {
                _isBusy = value;
                PropertyChanged(this, new PropertyChangedEventArgs("IsBusy"));
            }
        }
        #endregion
        /// <summary>
        /// The empty starting handler lets IsBusy invoke the event without a null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public SalientFeaturesViewModel()
        {

            IsBusy = true;
            TamilCommand = new Command(OnTamilCommand);
            EnglishCommand = new Command(OnEnglishCommand);
            // Tamil content is the initial view.
            IsTamilVisible = true;
            IsEnglishVisible = false;
            IsBusy = false;
        }
        /// <summary>
        /// <para> Action for TamilCommand</para>
        /// </summary>
        public void OnTamilCommand()
        {

            // Setting a flag to the value it already holds still raises a notification, because
            // the setters do not compare old and new values.
            IsBusy = true;
            IsTamilVisible = true;
            IsEnglishVisible = false;
            IsBusy = false;
        }
        /// <summary>
        ///<para> Action for EnglishCommand</para>
        /// </summary>
        public void OnEnglishCommand()
        {
            IsBusy = true;
            IsEnglishVisible = true;
            IsTamilVisible = false;
            IsBusy = false;
        }

    }
}
