/*
 * Supplies the side menu: the load command fills Items from fixed lists of root and sub-menus, and
 * the refresh command acts as an accordion. Each new entry starts collapsed. The most recent tap
 * is remembered, so when a different entry is tapped the previous one is collapsed before the new
 * one opens. Expanding and collapsing happen inside each RootMenuViewModel, which adds or clears
 * its own children, so Items itself never changes on a tap.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using QUABETO.Beneficiary.Model;
using System.Threading.Tasks;

namespace QUABETO.Beneficiary.ViewModels
{
    public class RootMenusGroupViewModel : BaseViewModel
	{
        private RootMenuViewModel _oldRootMenu;
        private ObservableCollection<RootMenuViewModel> items;
        public bool isExpanded = false;

        public ObservableCollection<RootMenuViewModel> Items
        {
            get { return items; }
            set { SetProperty(ref items, value); }
        }
              
        public Command LoadMenusCommand { get; set; }
        public Command<RootMenuViewModel> RefreshItemsCommand { get; set; }

        public RootMenusGroupViewModel()
        {
            items = new ObservableCollection<RootMenuViewModel>();
            
            Items = new ObservableCollection<RootMenuViewModel>();
            LoadMenusCommand = new Command(async () => await ExecuteLoadItemsCommandAsync());
            RefreshItemsCommand = new Command<RootMenuViewModel>(
                (RootMenuViewModel item) =>
                {
                    ExecuteRefreshItemsCommand(item);
                });
        }

        /// <summary>
        /// Expects to be the only code that changes Expanded, since _oldRootMenu is what tracks
        /// which entry is open.
        /// </summary>
        void ExecuteRefreshItemsCommand(RootMenuViewModel item)
        {
            // A repeated tap toggles: with A tapped once and open, tapping A again closes it, and
            // a third tap reopens it.
            if (_oldRootMenu == item)
            {
                item.Expanded = !item.Expanded;
            }
            else
            {
                // On the first tap nothing has been opened yet, so there is nothing to collapse.
                if (_oldRootMenu != null)
                    _oldRootMenu.Expanded = false;
                item.Expanded = true;
            }

            // Set even when the tap collapsed the entry, so the next tap on it falls into the
            // toggle branch and reopens it.
            _oldRootMenu = item;
        }

        async Task ExecuteLoadItemsCommandAsync()
        {
            
            // Skips a load that starts while another is still running, so the two cannot
            // interleave their Clear and Add calls on Items.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // Cleared first so a repeated load replaces the entries rather than appending a
                // second set.
                Items.Clear();                

                List<SubMenu> subMenu1 = new List<SubMenu>()
				{ 
					new SubMenu("Home",71)
				};
                List<SubMenu> subMenu2 = new List<SubMenu>()
				{
                    new SubMenu("Member Search",11),
                    new SubMenu("Minimal Health Record",12),
                    new SubMenu("Eligibility",13),
                    new SubMenu("How To Enroll",14),
                    new SubMenu("How To Link Aadhaar with URN",15),   
				};
                List<SubMenu> subMenu3 = new List<SubMenu>()
				{
                    new SubMenu("Single Speciality",23),
                    new SubMenu("Mulitiple Speciality",24),
                    new SubMenu("Diagnostic Center",25),   
				};
                
                List<SubMenu> subMenu4 = new List<SubMenu>()
				{
                    new SubMenu("Insurance Coordinator",31),
                    new SubMenu("District Project Officers",32),
                    new SubMenu("District Coordinator",33),
                    new SubMenu("DMO",34),
                    new SubMenu("DVO",35),
				};

                List<RootMenu> rootMenus =
                    new List<RootMenu>()
                    {
						new RootMenu("Home",subMenu1),
                        new RootMenu("Beneficiary",subMenu2),
                        new RootMenu("Hospital/DC List",subMenu3),
                        new RootMenu("Contact Us",subMenu4),                     
                    };

                if (rootMenus != null && rootMenus.Count > 0)
                {
                    foreach (var rootMenu in rootMenus)
                    {
                        // No expanded flag is passed, so each entry starts collapsed with no
                        // children shown.
                        Items.Add(new RootMenuViewModel(rootMenu));
                    }
                }
                else
                {
                    IsEmpty = true;
                }
            }
            catch (Exception)
            {
                IsBusy = false;
            }
            finally
            {
                // Runs on success and on failure, so the busy flag is reset and a later load is
                // not blocked.
                IsBusy = false;
            }
        }
    }
}
