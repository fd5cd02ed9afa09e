/*
 * Sends a six-digit one-time code by SMS to the entered mobile number, then checks the code typed
 * back against it. The code is stored under the application-wide resource key "OTP" only after the
 * send succeeds, and only then are the entry field and verify button shown. Verifying does nothing
 * until that key exists, and a match replaces the app's main page.
 */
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
		private async void btnGenerateOTP_Clicked(object sender, EventArgs e)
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
                    // Redraws until the digit is not already in the code, so all six digits are
                    // distinct.
                    do
                    {
                        rng.GetBytes(buffer);
                        // A random byte taken modulo 10 picks the digit; byte 37 gives index 7,
                        // the character '8'.
                        int num = buffer[0] % chars.Length;
                        x = chars.ToCharArray()[num].ToString();
                    }
                    while (otp.IndexOf(x) != -1);
                    otp += x;
                }
            }
            try
            {
                await Utils.SendSms(txtMobileNo.Text, "The otp for mobile app :  " + otp);
            }
            catch (Exception)
            {
                // The code never reached the user: nothing is stored, and the OTP fields stay hidden.
                await DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
                return;
            }
            // Generating again overwrites this value, so only the latest code verifies.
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
                // A null entry counts as empty, and spaces are trimmed before the exact
                // comparison.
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
