/*
 * A master-detail shell that turns selections in the master page's menu list into the detail page
 * shown. The constructor subscribes to the list's ItemSelected event. The handler maps the
 * selected item's SubMenu.TypeID to a new page wrapped in a NavigationPage. Logout instead clears
 * stored login data and replaces the application's main page with a fresh shell.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QUABETO.Beneficiary.View;
using QUABETO.Beneficiary.ViewModels;
using QUABETO.Beneficiary.Model;

namespace QUABETO.Beneficiary.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RootMenuPage : MasterDetailPage
    {
        /// <summary>
        /// When RootPageName is null or empty, the detail starts on MainHome. Any other value
        /// leaves Detail as the XAML set it.
        /// </summary>
        public RootMenuPage(string RootPageName = "")
        {
            InitializeComponent();
            MasterPage.ListView.ItemSelected += ListView_ItemSelected;
            if (string.IsNullOrEmpty(RootPageName))
            {
                Detail = new NavigationPage(new MainHome());
            }
        }    

        /// <summary>
        /// Each branch is a separate if, but the TypeIDs differ, so at most one runs. For example,
        /// TypeID 13 shows Eligibility. An unmatched TypeID keeps the current detail page, but the
        /// menu still closes and the selection is still cleared.
        /// </summary>
        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end raises this event again with a null item, and this
            // check returns early for that call.
            var item = e.SelectedItem as SubMenuViewModel;
            if (item == null)
                return;

            var subMenu = item.SubMenu;
            if(subMenu==null)
                return;

            if(subMenu.TypeID==71){//Home
                Detail = new NavigationPage(new MainHome());
            }
            if (subMenu.TypeID == 11) {// Member Search
                Detail = new NavigationPage(new MemberSearch());
            }
            if (subMenu.TypeID == 12) {// Member Download
                Detail = new NavigationPage(new MHRDownload());
            }
            if (subMenu.TypeID == 13) {// Eligibility
                Detail = new NavigationPage(new Eligibility());
            }
            if (subMenu.TypeID == 14) {// Enroll
                Detail = new NavigationPage(new Enroll());
            }
            if (subMenu.TypeID == 15) {// Link Aadhaar
                Detail = new NavigationPage(new LinkAadhar());
            }
            if (subMenu.TypeID == 22) {// Grade Legend
                Detail = new NavigationPage(new GradeLegend());
            }
            if (subMenu.TypeID == 23) {// Single Speciality Hospital
                Detail = new NavigationPage(new SingleSpeciality());
            }
            if (subMenu.TypeID == 24) {// Multi-Speciality Hospital
                Detail = new NavigationPage(new MultipleSpeciality());
            }
            if (subMenu.TypeID == 25) {// Diagnostic Centers
                Detail = new NavigationPage(new DiagnosticCenters());
            }
            if (subMenu.TypeID == 31) {// iCentre
                Detail = new NavigationPage(new ContactIC());
            }
            if (subMenu.TypeID == 32) {// District Programme Officers
                Detail = new NavigationPage(new ContactDPO());
            }
            if (subMenu.TypeID == 33) {// District Collectors
                Detail = new NavigationPage(new ContactDcList());
            }
            if (subMenu.TypeID == 34) {// District Medical Officers
                Detail = new NavigationPage(new ContactDMO());
            }
            if (subMenu.TypeID == 35) {// District Vigilance Officers
                Detail = new NavigationPage(new ContactDVO());
            }
            // Logout removes saved login records and the UserID resource before it rebuilds the
            // shell with an empty name, so the new shell opens on MainHome.
            if (subMenu.TypeID == 72) {// Logout    
                LoginData objData = new LoginData();
                objData.DeleteAllItem();                
                if (Application.Current.Resources.ContainsKey("UserID"))
                {
                    Application.Current.Resources.Remove("UserID");                    
                }                
                Application.Current.MainPage = new RootMenuPage("");                
            }

            if (subMenu.TypeID == 41) {// User Profile
                Detail = new NavigationPage(new UserProfile());
            }
            if (subMenu.TypeID == 42) {// Change Password
                Detail = new NavigationPage(new ChangePassword());
            }

            // These steps also run after logout, but they act on this shell, which is no longer
            // the main page.
            IsPresented = false;
            // ItemSelected fires only when the selection changes, so clearing it lets the same
            // menu entry be selected again.
            MasterPage.ListView.SelectedItem = null;
        }
	}
}
