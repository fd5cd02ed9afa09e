/*
 * Shows a compiled-XAML page bound to a fresh SalientFeaturesViewModel, and handles the back
 * button by replacing the app's main page with a RootMenuPage built from an empty string.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalientFeatures : ContentPage
	{
		public SalientFeatures ()
		{
			InitializeComponent ();
            BindingContext = new SalientFeaturesViewModel();
        }
        #region OnBackButtonPressed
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
            // Returning true marks the back press as handled, so Xamarin.Forms skips its default
            // back navigation.
            return true;
        }
        #endregion
    }
}
