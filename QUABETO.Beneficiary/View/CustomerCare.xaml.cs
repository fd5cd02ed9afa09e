/*
 * Xamarin.Forms page that binds a new CustomerCareViewModel and handles the hardware back button
 * by replacing the application's main page with a fresh RootMenuPage.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerCare : ContentPage
    {
        public CustomerCare()
        {
            InitializeComponent();

            BindingContext = new CustomerCareViewModel();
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

            // Returning true marks the back press as handled, so Xamarin.Forms skips its default
            // back navigation.
            return true;
        }
    }
}
