using QUABETO.Beneficiary.View;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            // The landing page sits in a NavigationPage, so its tiles can push their pages.
            MainPage = new NavigationPage(new Index());
        }
    }
}
