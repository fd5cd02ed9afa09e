/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestNavigation : ContentPage
	{
		public TestNavigation()
		{
			// Builds the XAML-declared controls, which must exist before anything uses them.
			InitializeComponent();
		}
	}
}
