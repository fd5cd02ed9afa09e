/*
 * Drives the landing page, where each of eight commands pushes one page onto the navigation stack
 * given to the constructor. Every command wraps an async method in a lambda. Each method sets
 * IsBusy true before awaiting PushAsync and false only after it completes, so a bound indicator
 * covers the page transition.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;
using QUABETO.Beneficiary.Model;

namespace QUABETO.Beneficiary.ViewModels
{
    public class IndexViewModel : INotifyPropertyChanged
    {
        #region Fields
        private bool _isBusy;
        #endregion

        #region Properties
        #region Public

        /// <summary>
        /// Must hold the page's INavigation, since every command method dereferences it. A null
        /// value passed to the constructor fails at the first command, not at construction.
        /// </summary>
        public INavigation Navigation { get; set; }
        /// <summary>
        /// Initialised with an empty delegate, so the IsBusy setter can raise the event directly
        /// when no subscribers are attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; PropertyChanged(this, new PropertyChangedEventArgs("IsBusy")); }
        }

        public ICommand LoginCommand { get; protected set; }

        public ICommand NewUserCommand { get; protected set; }

        public ICommand EligibilityCommand { get; protected set; }

        public ICommand MemberSearchCommand { get; protected set; }

        public ICommand ContactUsCommand { get; protected set; }

        public ICommand SalientCommand { get; protected set; }
        
        public ICommand MhrSearchCommand { get; protected set; }

        public ICommand EnrollCommand { get; protected set; }



        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// IsBusy is raised true and then false while the commands are built. Both notifications
        /// fire before the constructor returns, so a view that binds afterwards sees only false.
        /// </summary>
        public IndexViewModel(INavigation navigation)
        {
            Navigation = navigation;
            IsBusy = true;

            // The lambda awaits OnLogin, so IsBusy resets after PushAsync finishes rather than as
            // soon as the push starts.
            LoginCommand = new Command(async () => await OnLogin());

            NewUserCommand = new Command(async () => await OnNewUser());

            EligibilityCommand = new Command(async () => await OnEligibilityCommand());

            MemberSearchCommand = new Command(async () => await OnMemberSearchCommand());

            ContactUsCommand = new Command(async () => await OnContactUsCommand());

            SalientCommand = new Command(async () => await OnSalientCommand());
            
            MhrSearchCommand = new Command(async () => await OnMhrSearchCommand());

            EnrollCommand = new Command(async () => await OnEnrollCommand());

            IsBusy = false;
            
        }

        #endregion

        #region Command Execution Methods

        /// <summary>
        /// Follows the same pattern as the other navigation handlers: busy on, push a new
        /// MHRDownload page instance each time, busy off.
        /// </summary>
        public async Task OnMhrSearchCommand()
        {
            IsBusy = true;
            await Navigation.PushAsync(new View.MHRDownload());
            IsBusy = false;
        }

        public async Task OnEnrollCommand()
        {
            IsBusy = true;
            await Navigation.PushAsync(new View.Enroll());
            IsBusy = false;
        }



        public async Task OnLogin()
        {
            IsBusy = true;
            await Navigation.PushAsync(new View.Login());
            IsBusy = false;
        }

        public async Task OnNewUser()
        {
            IsBusy = true;
            await Navigation.PushAsync(new View.NewUser());
            IsBusy = false;
        }



        public async Task OnEligibilityCommand()
        {
            IsBusy = true;
            await Navigation.PushAsync(new View.Eligibility());
            IsBusy = false;
        }

        public async Task OnMemberSearchCommand()
        {
            IsBusy = true;

            await Navigation.PushAsync(new View.MemberSearch());
            
            IsBusy = false;
        }

        public async Task OnContactUsCommand()
        {
            IsBusy = true;
            await Navigation.PushAsync(new View.ContactUs());
            IsBusy = false;
        }

        public async Task OnSalientCommand()
        {
            IsBusy = true;
            await Navigation.PushAsync(new View.SalientFeatures());
            IsBusy = false;
        }



        #endregion
    }
}
