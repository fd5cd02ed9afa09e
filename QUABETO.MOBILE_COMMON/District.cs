/*
 * Wraps a single district name in an auto-property that is null until set.
 */
namespace QUABETO.MOBILE_COMMON
{
    public class District
    {
        public string DistrictName
        {
            get;
            set;
        }
    }
}
