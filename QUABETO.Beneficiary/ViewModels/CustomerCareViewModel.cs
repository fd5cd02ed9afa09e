/*
 * Holds the contact details shown on a customer care page and three commands that pass them to the
 * device through Plugin.Messaging. The commands dial the toll-free number, compose an email and
 * compose a text message. Each command first asks the platform whether that action is available,
 * and if it is not, the command does nothing and shows the user nothing.
 */
using System.ComponentModel;
using System.Windows.Input;
using Plugin.Messaging;
using Xamarin.Forms;
using QUABETO.Beneficiary.Model;


namespace QUABETO.Beneficiary.ViewModels
{
    public class CustomerCareViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the three display strings, filled once in the constructor; each
        /// property raises PropertyChanged on every set.
        /// </summary>
        private string _tollfreeno;
        private string _email;
        private string _reachus;

        public ICommand TollFreeNoCommand { get; protected set; }
        public ICommand EmailCommand { get; protected set; }
        public ICommand SMSCommand { get; protected set; }
        public string TollFreeNo
        {
            get
            {
                return _tollfreeno;
            }
            set
            {
                _tollfreeno = value;
                PropertyChanged(this, new PropertyChangedEventArgs("TollFreeNo"));
            }
        }

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Email"));
            }
        }

        public string ReachUs
        {
            get
            {
                return _reachus;
            }
            set
            {
                _reachus = value;
                PropertyChanged(this, new PropertyChangedEventArgs("ReachUs"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public CustomerCareViewModel()
        {
            // This text is both displayed and dialled, as the domestic toll-free number it is.
            TollFreeNo = "1800 555 0100";
            Email = "helpdesk@welfarecover.example";
            ReachUs = "Programme Office,\nWelfare Cover Programme,\nNo.1, Sample Towers,\nSample Road,\nSample City - 000000";
            TollFreeNoCommand = new Xamarin.Forms.Command(OnTollFreeNoCommand);
            EmailCommand = new Xamarin.Forms.Command(OnEmailCommand);
            SMSCommand = new Xamarin.Forms.Command(OnSMSCommand);
        }

        public void OnTollFreeNoCommand()
        {
            // Dials the current TollFreeNo value, so changing that property changes the number
            // called; the second argument is the name passed along with the call.
            var phoneDialer = CrossMessaging.Current.PhoneDialer;
            if (phoneDialer.CanMakePhoneCall)
                phoneDialer.MakePhoneCall(TollFreeNo, 
                    "Welfare Cover Toll Free Number");
        }

        public void OnEmailCommand()
        {
            var emailMessenger = CrossMessaging.Current.EmailMessenger;
            // When email is available, a message to the current Email value opens with a fixed
            // subject and an empty body.
            if (emailMessenger.CanSendEmail)
                emailMessenger.SendEmail(Email, "Welfare Cover", "");
        }

        public void OnSMSCommand()
        {
            var smsMessenger = CrossMessaging.Current.SmsMessenger;
            // The recipient and message text are fixed in this call and do not follow TollFreeNo
            // or any other property.
            if (smsMessenger.CanSendSms)
                smsMessenger.SendSms("+91 5550100100", "Welcome to Welfare Cover");
        }
    }
}
