/*
 * Code-behind for the menu page, which exposes its list as a public ListView so that a hosting
 * page can subscribe to selection. Its binding context is a RootMenusGroupViewModel, and the menus
 * are loaded the first time the page appears.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QUABETO.Beneficiary.ViewModels;
using QUABETO.Beneficiary.Model;

namespace QUABETO.Beneficiary.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RootMenuList : ContentPage
	{
        public ListView ListView;
        List<RootMenu> ListMenu = new List<RootMenu>();
        public RootMenuList ()
        {
            InitializeComponent ();
            // The ViewModel property stores the view model in BindingContext, so the XAML bindings
            // and this code share one instance.
            this.ViewModel = new RootMenusGroupViewModel();
            ListView = menusList;
        }
        private RootMenusGroupViewModel ViewModel
        {
            get { return BindingContext as RootMenusGroupViewModel; }
            set { BindingContext = value; }
        }
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                // Loading only while Items is empty means later appearances reuse the menus
                // already loaded rather than fetching them again.
                if (ViewModel.Items.Count == 0)
                {
                    ViewModel.LoadMenusCommand.Execute(null);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
