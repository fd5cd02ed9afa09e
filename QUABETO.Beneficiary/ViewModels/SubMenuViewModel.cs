/*
 * Wraps one SubMenu and exposes its name and TypeID read-only, reading through to the wrapped
 * object on each access.
 */
using QUABETO.Beneficiary.Model;

namespace QUABETO.Beneficiary.ViewModels
{
    /// <summary>
    /// Raises no change notifications. A null submenu is accepted by the constructor but makes
    /// SubMenuName and TypeID throw when read.
    /// </summary>
    public class SubMenuViewModel
    {
        SubMenu _submenu;
        public SubMenuViewModel(SubMenu submenu)
        {
            _submenu = submenu;
        }
        public string SubMenuName
        {
            get { return _submenu.SubMenuName; }
        }
        public int TypeID
        {
            get { return _submenu.TypeID; }
        }
        public SubMenu SubMenu
        {
            get { return _submenu; }
        }
    }
}
