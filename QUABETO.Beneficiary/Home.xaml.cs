/*
 * A Xamarin.Forms page that intercepts the back button, asks the user to confirm leaving, and
 * closes the app through a platform dependency service on "Yes".
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Home : ContentPage
	{
		public Home ()
		{
			InitializeComponent ();
		}

		protected override bool OnBackButtonPressed()
		{
			DisplayAlert(Utils.AlertHeader, "Do you want to exit the app.", "Yes", "No").ContinueWith((task) =>
			{
				if (task.Result)
				{
					DependencyService.Get<IUtil>().Close_App();
				}
				else
				{
					return;
				}
			});
			// Returning true cancels the default back navigation at once; the app closes only
			// later, if the dialog returns true.
			return true;
		}
	}
}
