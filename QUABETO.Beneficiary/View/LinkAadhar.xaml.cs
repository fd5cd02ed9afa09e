/*
 * Builds the page from its compiled XAML, then binds it to a new LinkAadharViewModel created for
 * each page instance.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LinkAadhar : ContentPage
    {
        public LinkAadhar()
        {
            InitializeComponent();
            BindingContext = new LinkAadharViewModel();
        }
    }
}
