using System;
using System.Security.Cryptography;
using System.Text;
using QUABETO.Beneficiary.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Registration : ContentPage
	{
		public Registration ()
		{
			InitializeComponent ();
		}
		private void btnGenerateOTP_Clicked(object sender, EventArgs e)
        {
            string chars = "1234567890";
            int count = 6;
            string otp = string.Empty;
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[1];
                for (int i = 0; i < count; i++)
                {
                    string x = string.Empty;
                    do
                    {
                        rng.GetBytes(buffer);
                        int num = buffer[0] % chars.Length;
                        x = chars.ToCharArray()[num].ToString();
                    }
                    while (otp.IndexOf(x) != -1);
                    otp += x;
                }
            }
            Application.Current.Resources["OTP"] = otp;
            //Enabling visibility of OTP button after click generateOTP button.
            lblOTP.IsVisible = true;
            txtOTP.IsVisible = true;
            btnVerifyOTP.IsVisible = true;
        }

        private void btnVerifyOTP_Clicked(object sender, EventArgs e)
        {
            if (Application.Current.Resources.ContainsKey("OTP"))
            {
                string otpValue = (string)Application.Current.Resources["OTP"];
                if ((txtOTP.Text ?? string.Empty).Trim().Equals(otpValue))
                {
                    Application.Current.MainPage = new RootPage(String.Empty);
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() => DisplayAlert(Utils.AlertHeader, "Invalid OTP", "Ok"));
                }
            }
        }
    }
}
