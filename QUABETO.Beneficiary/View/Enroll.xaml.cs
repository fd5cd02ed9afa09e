/*
 * Enrollment page with its own EnrollViewModel; the back button replaces the app's main page with
 * a RootMenuPage instead of navigating back.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Enroll : ContentPage
    {
        public Enroll()
        {
            InitializeComponent();
            // Each page instance gets a new view model, so no state is shared between instances.
            this.BindingContext = new EnrollViewModel();
        }

        protected override bool OnBackButtonPressed()
        {
            if (App.Current.Resources.ContainsKey("UserID"))
            {
                App.Current.MainPage = new RootMenuPage("");
            }
            else
            {
                App.Current.MainPage = new RootMenuPage("");
            }

            // Returning true marks the back press as handled, so default back navigation is
            // skipped.
            return true;
        }
    }
}
