/*
 * Fills the drawer's list with five fixed entries and makes that list public through the ListView
 * field, so RootPage can read the Id of the chosen entry.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary
{
    /// <summary>
    /// The drawer of RootPage: one row for each page that RootPage opens by Id.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RootPageMaster : ContentPage
    {
        public ListView ListView;

        public RootPageMaster()
        {
            InitializeComponent();
            // The Ids run 0 to 4 in list order; RootPage's choice of page depends on these
            // numbers, so changing one here means changing it there too.
            MenuItemsListView.ItemsSource = new[]
            {
                new RootPageMenuItem { Id = 0, Title = "Home" },
                new RootPageMenuItem { Id = 1, Title = "Test Page" },
                new RootPageMenuItem { Id = 2, Title = "Login" },
                new RootPageMenuItem { Id = 3, Title = "Error Handling" },
                new RootPageMenuItem { Id = 4, Title = "SQLite Sample" },
            };
            ListView = MenuItemsListView;
        }
    }

    public class RootPageMenuItem
    {
        public int Id { get; set; }
        public string Title { get; set; }
    }
}
