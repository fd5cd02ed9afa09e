using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    /// <summary>
    /// xaml code behind for index screen
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
  
    public partial class MainHome : ContentPage
    {
        /// <summary>
        /// initialize the main page
        /// </summary>
        public MainHome()
        {
            InitializeComponent();
            // IndexViewModel gets this page's Navigation, which the tiles' commands bound in the
            // xaml use.
            this.BindingContext = new IndexViewModel(this.Navigation);
        }

        /// <summary>
        /// action to pe performed on backbutton press event on device
        /// </summary>
        /// <returns>boolean</returns>
        protected override bool OnBackButtonPressed()
        {
            this.DisplayAlert(Utils.AlertHeader, "Do you want to exit the app.", "Yes", "No").ContinueWith((task) =>
            {
                // task.Result is true only when Yes is picked.
                if (task.Result)
                {
                    DependencyService.Get<IUtil>().Close_App();
                }
            });
            // Returning true cancels the default back navigation right away; the app closes only
            // through Close_App after a Yes, because DisplayAlert finishes later.
            return true;
        }
    }
}
