// summary:	Implements the hospital list class


namespace QUABETO.MOBILE_COMMON
{
    /// <summary>   A hospital list. </summary>

    public class HospitalList
    {
        /// <summary>   Name of the hospital. </summary>
        ///
        /// <value>
        /// The name of the hosp.
        /// </value>

        public string HOSPNAME
        {
            get;
            set;
        }

        /// <summary>   Code for the hospital. </summary>
        ///
        /// <value> The code of the hosp. </value>

        public string HOSPCODE
        {
            // Codes are stored as text, so leading zeros and letters are kept as given; both
            // properties are null until set.
            get;
            set;
        }
    }
}
