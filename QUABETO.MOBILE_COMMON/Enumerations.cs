/*
 * Turns enum values into display text taken from their Description attributes, falling back to the
 * member name, and defines the menu and dashboard status enums that carry that text.
 */
using System;
using System.ComponentModel;

namespace QUABETO.MOBILE_COMMON
{
    public static class Enumerations
    {
        public static string GetEnumDescription(Enum value)
        {
            // Reflection finds the field named by value.ToString(); a number with no member, such
            // as (DVO_Menu)9, has no field, so GetField returns null and this line throws.
            DescriptionAttribute[] des = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);

            // A member without a Description attribute gets its identifier back unchanged.
            if (des.Length == 0)
            {
                return value.ToString();
            }

            // DVO_Menu.New_Transaction yields "New Transaction" here.
            return des[0].Description;
        }

        /// <summary>
        /// Members start at 1, so default(DVO_Menu) is 0 and matches no member.
        /// </summary>
        public enum DVO_Menu
        {
            [Description("Dashboard")]
            Dashboard = 1,
            [Description("New Transaction")]
            New_Transaction = 2,
            [Description("Search")]
            Search = 3,
            [Description("MyProfile")]
            MyProfile = 4,
            [Description("Change Password")]
            Change_Password = 5,
            [Description("Logout")]
            Logout = 6
        }

        public enum HospVisitDashboard
        {
            [Description("Draft")]
            Draft = 1,
            [Description("Submitted")]
            Submitted = 2,
            [Description("Approved")]
            Approved = 3,
            [Description("Under  process")]
            Under_process = 4
        }

        public enum PatVisitDashboard
        {
            [Description("Draft")]
            Draft = 1,
            [Description("Submitted")]
            Submitted = 2,
            [Description("No Discrepancy")]
            No_Discrepancy = 3,
            [Description("Money Collection")]
            Money_Collection = 4,
            [Description("Dissatisfied Treatment")]
            Dissatisfied_Treatment = 5
        }
    }
}
