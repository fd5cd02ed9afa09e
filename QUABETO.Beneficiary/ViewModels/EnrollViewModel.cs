/*
 * Keeps two flags that decide whether a page's Tamil or English content is shown, plus an IsBusy
 * flag. TamilCommand and EnglishCommand set one flag true and the other false, and each setter
 * notifies bound views through PropertyChanged. The page therefore starts on Tamil and switches
 * when a command runs.
 */
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace QUABETO.Beneficiary.ViewModels
{
    class EnrollViewModel : INotifyPropertyChanged
    {
        #region Fields
        private bool _isTamilVisible;
        private bool _isEnglishVisible;
        private bool _isBusy;
        #endregion

        #region private Methods

        /// <summary>
        /// Reads the event into a local once, so the null test and the call see the same delegate
        /// list.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed(this, new PropertyChangedEventArgs(propertyName));

        }

        #endregion

        #region Properties
        #region Public

        /// <summary>
        /// The empty initial delegate keeps the direct call in the IsBusy setter from failing when
        /// nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public ICommand TamilCommand { get; protected set; }

        public ICommand EnglishCommand { get; protected set; }

        public bool IsTamilVisible
        {
            get { return _isTamilVisible; }
            set
            {
                _isTamilVisible = value;
                RaisePropertyChanged("IsTamilVisible");
            }
        }

        public bool IsEnglishVisible
        {
            get { return _isEnglishVisible; }
            set
            {
                _isEnglishVisible = value;
                RaisePropertyChanged("IsEnglishVisible");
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

        #endregion
        #endregion

        #region Constructor

        public EnrollViewModel()
        {
            // Both commands are created before the flags are set. IsBusy is raised true at the
            // start of this constructor and false at its end.
            IsBusy = true;
            TamilCommand = new Command(OnTamilCommand);
            EnglishCommand = new Command(OnEnglishCommand);

            IsTamilVisible = true;
            IsEnglishVisible = false;
            IsBusy = false;
        }

        #endregion

        #region Command Execution Methods

        public void OnTamilCommand()
        {
            IsBusy = true;
            IsTamilVisible = true;
            IsEnglishVisible = false;
            IsBusy = false;
        }

        public void OnEnglishCommand()
        {
            IsBusy = true;
            IsEnglishVisible = true;
            IsTamilVisible = false;
            IsBusy = false;
        }



        #endregion
    }
}
