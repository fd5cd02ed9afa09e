/*
 * Keeps two flags that let a page show either its Tamil or its English content, switched by
 * TamilCommand and EnglishCommand. The constructor starts with Tamil visible. Each command then
 * shows one language and hides the other, and IsBusy is raised and cleared around the switch in
 * the same synchronous call.
 */
using System.Net.Http;
using System.Windows.Input;
using QUABETO.MOBILE_COMMON;
using QUABETO.Beneficiary.Model;
using System.ComponentModel;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
namespace QUABETO.Beneficiary.ViewModels
{
    public class ContactUsViewModel : INotifyPropertyChanged
    
    {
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
                // Invoked directly; the empty delegate assigned to PropertyChanged keeps it from
                // being null.
                PropertyChanged(this, new PropertyChangedEventArgs("IsBusy"));
            }
        }

        private bool _isTamilVisible;
        private bool _isEnglishVisible;
        public ICommand TamilCommand { get; protected set; }
        public ICommand EnglishCommand { get; protected set; }

       public ContactUsViewModel()
        {
            IsBusy = true;
            TamilCommand = new Xamarin.Forms.Command(OnTamilCommand);
            EnglishCommand = new Xamarin.Forms.Command (OnEnglishCommand);
            IsTamilVisible = true;
            IsEnglishVisible = false;
            IsBusy = false;
        }
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        protected void RaisePropertyChanged (string propertyName)
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
        }
    
        public void OnTamilCommand ()
        {
            // IsBusy goes true and false within this one call, so bound views get both
            // notifications back to back with no work between them.
            IsBusy = true;
            IsTamilVisible = true;
            IsEnglishVisible = false;
            IsBusy = false;
        }

        public void OnEnglishCommand ()
        {
            // The newly shown flag is set before the other is cleared, so both flags are briefly
            // true, as in OnTamilCommand.
            IsBusy = true;
            IsEnglishVisible = true;
            IsTamilVisible = false;
            IsBusy = false;
        }


        public bool IsTamilVisible
        {
            get { return _isTamilVisible; }
            set
            {
                _isTamilVisible = value;
                RaisePropertyChanged ("IsTamilVisible");

            }
        }

        public bool IsEnglishVisible
        {
            get { return _isEnglishVisible; }
            set
            {
                _isEnglishVisible = value;
                RaisePropertyChanged ("IsEnglishVisible");
            }
        }

    }
}
