/*
 * Holds a submenu's display name and integer type ID, set directly or through the two-argument
 * constructor.
 */
namespace QUABETO.Beneficiary.Model
{
    public class SubMenu
    {
        public string SubMenuName { get; set; }
        public int TypeID { get; set; }
        public SubMenu()
        {

        }

        public SubMenu(string name, int typeID)
        {
            SubMenuName = name;
            TypeID = typeID;
        }
    }
}
