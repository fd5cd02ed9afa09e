/*
 * Shows a progress overlay for ten seconds after the page is built, then hides it on the UI
 * thread; the back button swaps the app's main page for a RootPage.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPage : ContentPage
    {
        public TestPage()
        {
            InitializeComponent();
            TogglePrg(true);
            // The wait runs on a pool thread so the constructor returns at once; the hide is
            // posted back to the main thread because views must change there.
            Task.Run(async () =>
            {
                await Task.Delay(10000);
                Device.BeginInvokeOnMainThread(() =>
                {
                    TogglePrg();
                });
            });
        }

        /// <summary>
        /// With no argument this hides both elements.
        /// </summary>
        public void TogglePrg(bool flag = false)
        {
            prglayout.IsVisible = flag;
            Rly.IsVisible = flag;
        }

        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new RootPage("");
            });
            // Returning true cancels the default back navigation.
            return true;
        }
    }
}
