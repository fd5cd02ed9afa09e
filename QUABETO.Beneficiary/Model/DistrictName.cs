/*
 * Holds one key/value pair; getDistrict fills Key with a short code and Value with a district
 * name.
 */
namespace QUABETO.Beneficiary.Model
{
    public class DistrictName
    {
        public string Key
        {
            get;
            set;
        }
        public string Value
        {
            get;
            set;
        }
    }
}
