/*
 * Compiled XAML page that builds its controls, then binds them to a view model holding the page's
 * navigation service.
 */
using QUABETO.Beneficiary.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Index : ContentPage
    {
        public Index()
        {
            InitializeComponent();

            // Each page instance creates its own view model.
            BindingContext = new IndexViewModel(Navigation);
        }
    }
}
