/*
 * Holds a named top-level menu entry with its submenu list and a visibility flag. The
 * parameterless constructor leaves SubMenus null.
 */
using System.Collections.Generic;

namespace QUABETO.Beneficiary.Model
{
    public class RootMenu
    {
        public string Name { get; set; }

        public List<SubMenu> SubMenus { get; set; }

        public bool IsVisible { get; set; }

        public RootMenu()
        {

        }

        public RootMenu(string name, List<SubMenu> subMenus)
        {
            Name = name;
            SubMenus = subMenus;
        }
    }
}
