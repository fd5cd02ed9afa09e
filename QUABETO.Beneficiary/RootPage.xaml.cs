/*
 * Drives the app's master-detail shell: picking an entry in the master list shows the matching
 * page in the detail area, each wrapped in a new NavigationPage, or replaces the whole app with
 * the login page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QUABETO.Beneficiary.View;
using QUABETO.Beneficiary;

namespace QUABETO.Beneficiary
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RootPage : MasterDetailPage
    {
        /// <summary>
        /// An empty name starts the detail on MainHome; any other name leaves Detail untouched
        /// here.
        /// </summary>
        public RootPage(string RootPageName = "")
        {
            InitializeComponent();
            MasterPage.ListView.ItemSelected += ListView_ItemSelected;
            if (string.IsNullOrEmpty(RootPageName))
            {
                Detail = (new NavigationPage(new MainHome()));
            }
        }

        /// <summary>
        /// Id 0 shows Home, 1 TestPage, 2 swaps the app's main page for Login, 3 ErrorHandling and
        /// 4 SQLiteSample; any other Id changes nothing but still closes the menu.
        /// </summary>
        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as RootPageMenuItem;
            // Clearing SelectedItem at the end raises this event again with a null item, and this
            // check ends that second call.
            if (item == null)
                return;
            if (item.Id == 0)
            {
                Detail = (new NavigationPage(new Home()));

            }
            if (item.Id == 1)
            {
                Detail = (new NavigationPage(new TestPage()));
            }
            if (item.Id == 2)
            {
                Application.Current.MainPage = new Login();
            }
            if (item.Id == 3)
            {
                Detail = (new NavigationPage(new ErrorHandling()));
            }
            if (item.Id == 4)
            {
                Detail = (new NavigationPage(new SQLiteSample()));
            }
            // Closing the drawer and clearing the selection lets the same entry be picked again.
            IsPresented = false;
            MasterPage.ListView.SelectedItem = null;
        }
    }
}
