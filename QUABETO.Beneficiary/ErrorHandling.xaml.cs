/*
 * Runs one fixed patient validation off the UI thread and reports the result on this page. The
 * click handler shows a progress overlay and awaits the validation inside Task.Run, then returns
 * to the main thread to show an alert or log the error and hide the overlay.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace QUABETO.Beneficiary
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ErrorHandling : ContentPage
	{
		public ErrorHandling()
		{
			InitializeComponent();			
		}

		/// <summary>
		/// Sets view properties, so it must run on the main thread.
		/// </summary>
		public void TogglePrg(Boolean flag = false)
		{
			prglayout.IsVisible = flag;
			Rly.IsVisible = flag;
		}

		void btnWebapi_Clicked(object sender, EventArgs e)
		{
			TogglePrg(true);

			// Each UI update below is posted back through BeginInvokeOnMainThread because this
			// body runs on a thread-pool thread.
			Task.Run(async () =>
			{
				try
				{
					LoginModel loginModel = new LoginModel();
					await loginModel.ValidateNewPatient(2, "5550100000", "test.user@example.com");
					Device.BeginInvokeOnMainThread(() =>
					{
						DisplayAlert(Utils.AlertHeader, "Validation Successful", "Ok");
						TogglePrg(false);
					});
				}
				catch (NoInternetExcepiton ex)
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						DisplayAlert(Utils.AlertHeader, ex.Message, "Ok");
						TogglePrg(false);
					});
				}
				catch (NetworkTimeoutException ex)
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						DisplayAlert(Utils.AlertHeader, ex.Message, "Ok");
						TogglePrg(false);
					});
				}
				catch (Exception ex)
				{
					// Any other exception is logged without an alert, and the overlay is still
					// hidden.
					Device.BeginInvokeOnMainThread(() =>
					{
						DependencyService.Get<IUtil>().LogError(ex);
						TogglePrg(false);
					});
				}
			});
		}

		protected override bool OnBackButtonPressed()
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				Application.Current.MainPage = new RootPage("");
			});
			// Returning true cancels the default back navigation, so only the page swap above
			// takes effect.
			return true;
		}

	}
}
