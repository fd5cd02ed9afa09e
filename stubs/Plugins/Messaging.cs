// Stand-in for Plugin.Messaging (not served by any registry here). The device can place no call,
// e-mail or SMS, so each task is handed to it the way the plugin hands an intent to the phone:
// as a line on the device's screen (standard output) that says what the phone would open.
using System;

namespace Plugin.Messaging
{
    public interface IPhoneCallTask
    {
        bool CanMakePhoneCall { get; }
        void MakePhoneCall(string number, string name = null);
    }

    public interface IEmailTask
    {
        bool CanSendEmail { get; }
        void SendEmail(string to, string subject, string message);
    }

    public interface ISmsTask
    {
        bool CanSendSms { get; }
        void SendSms(string recipient, string message);
    }

    public interface IMessaging
    {
        IPhoneCallTask PhoneDialer { get; }
        IEmailTask EmailMessenger { get; }
        ISmsTask SmsMessenger { get; }
    }

    public static class CrossMessaging
    {
        static readonly Lazy<IMessaging> implementation = new Lazy<IMessaging>(() => new MessagingImplementation());

        public static IMessaging Current => implementation.Value;
    }

    class MessagingImplementation : IMessaging, IPhoneCallTask, IEmailTask, ISmsTask
    {
        public IPhoneCallTask PhoneDialer => this;
        public IEmailTask EmailMessenger => this;
        public ISmsTask SmsMessenger => this;

        public bool CanMakePhoneCall => true;
        public bool CanSendEmail => true;
        public bool CanSendSms => true;

        public void MakePhoneCall(string number, string name = null)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));
            Console.WriteLine("[intent] ACTION_DIAL tel:" + number + (string.IsNullOrEmpty(name) ? "" : " (" + name + ")"));
        }

        public void SendEmail(string to, string subject, string message)
        {
            Console.WriteLine("[intent] ACTION_SENDTO mailto:" + to + " subject: " + subject + " text: " + message);
        }

        public void SendSms(string recipient, string message)
        {
            Console.WriteLine("[intent] ACTION_SENDTO smsto:" + recipient + " sms_body: " + message);
        }
    }
}
