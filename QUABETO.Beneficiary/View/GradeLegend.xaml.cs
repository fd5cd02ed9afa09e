/*
 * Code-behind for a compiled XAML content page; pressing back replaces the app's main page with a
 * new RootMenuPage instead of popping navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GradeLegend : ContentPage
    {
        public GradeLegend()
        {
            InitializeComponent();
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
            // pop.
            return true;
        }
    }
}
