/*
 * Shows a Xamarin.Forms page that creates its own view model, makes it the binding context, and
 * turns the view model's prompt events into alert dialogs.
 */
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QUABETO.Beneficiary.ViewModels;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SampleGrid : ContentPage
    {
        public SampleGrid()
        {
            InitializeComponent();
      
            // Each page instance builds a fresh view model, so bound state is not shared between
            // pages.
            var sampleGridViewModel = new SampleGridViewModel();
            BindingContext = sampleGridViewModel;

            // Each event opens one alert with the shared header and an OK button. Connection,
            // timeout and general errors take their text from Utils, while the two search prompts
            // use fixed text.
            sampleGridViewModel.DisplayNoInternetExcepitonPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_noconnection, "OK");
            sampleGridViewModel.DisplayNetworkTimeoutExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_timeout, "OK");
            sampleGridViewModel.DisplayExceptionPrompt += () => DisplayAlert(Utils.AlertHeader, Utils.err_exception, "OK");
            sampleGridViewModel.DisplaySearchEmptyPrompt += () => DisplayAlert(Utils.AlertHeader, "Enter Search inputs", "OK");
            sampleGridViewModel.DisplaySearchLengthPrompt += () => DisplayAlert(Utils.AlertHeader, "Please enter minimum 3 letters to search", "OK");


        }
    }
}
