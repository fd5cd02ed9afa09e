/*
 * Xamarin.Forms page that binds a new EligibilityViewModel and intercepts the back button to
 * replace the app's main page with a RootMenuPage.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Eligibility : ContentPage
	{
		public Eligibility ()
		{
			InitializeComponent ();
            BindingContext = new EligibilityViewModel();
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
            // Returning true marks the back press as handled, so the platform does not pop this
            // page itself.
            return true;
        }
    }
}
