/*
 * Defines two plain data shapes. VisitLocation holds latitude, longitude, address and an Error
 * text. DashBoardData holds one dashboard row with VisitId, Date, Name, VisitType, DashboardType,
 * TransType and Status.
 */
namespace QUABETO.MOBILE_COMMON
{
    public class VisitLocation
    {
        public string Latitude
        {
            get;
            set;
        }

        public string Longitude
        {
            get;
            set;
        }

        public string Address
        {
            get;
            set;
        }

        /// <summary>
        /// Error sits beside the coordinates, so one VisitLocation can carry either a position or a
        /// failure message; all four strings are null until set.
        /// </summary>
        public string Error
        {
            get;
            set;
        }
    }

    public class DashBoardData
    {
        public string VisitId
        {
            get;
            set;
        }
        public string Date
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public string VisitType
        {
            get;
            set;
        }
        public string DashboardType
        {
            get;
            set;
        }
        public string TransType
        {
            get;
            set;
        }
        public string Status
        {
            get;
            set;
        }

    }
}
