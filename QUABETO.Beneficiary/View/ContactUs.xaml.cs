/*
 * A Xamarin.Forms page bound to a fresh ContactUsViewModel; pressing back replaces the app's main
 * page with a new RootMenuPage.
 */
using Plugin.Messaging;
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUs : ContentPage
    {
        public ContactUs()
        {
            InitializeComponent();

            BindingContext = new ContactUsViewModel();
        }

        protected override bool OnBackButtonPressed()
        {
            if (Application.Current.Resources.ContainsKey("UserID"))
            {
                Application.Current.MainPage = new RootMenuPage("");
            }
            else
            {
                Application.Current.MainPage = new RootMenuPage("");
            }
            // Returning true marks the back press as handled, so the platform skips its default
            // back action.
            return true;
        }
    }
}
