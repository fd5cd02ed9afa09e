/*
 * Holds the fields of one hospital visit: hospital and MD details, coordinator details, facility
 * and DPOorDC visit answers, patient counts, remarks, who assigned the activity, the officer,
 * district, location and draft state. It is a plain property bag with no logic, and every value is
 * stored as given.
 */
namespace QUABETO.MOBILE_COMMON
{
    public class Hospitalvisit
    {
        #region PROPERTIES

        public string VisitID
        {
            get;
            set;
        }

        public string HospitalName
        {
            get;
            set;
        }

        public string HospCode
        {
            get;
            set;
        }

        public string NameofMd
        {
            get;
            set;
        }

        public string RemarksofMD
        {
            get;
            set;
        }

        /// <summary>
        /// The int properties such as this one read 0 when never set, while every string property
        /// reads null, so a consumer cannot tell an unset int from an explicit 0.
        /// </summary>
        public int DisplayofSchemeBoard
        {
            get;
            set;
        }

        public string InsuranceCoordinatorName
        {
            get;
            set;
        }

        public string InsuranceCoordinatorMobileNo
        {
            get;
            set;
        }
        public int Coordinatortype
        {
            get;
            set;
        }

        public string CoordinatorRemarks
        {
            get;
            set;
        }

        public int FacilitiesProvidedbyHospital
        {
            get;
            set;
        }

        public string facilitiesRemarks
        {
            get;
            set;
        }

        public int DPOorDCvisits
        {
            get;
            set;
        }


        /// <summary>
        /// This date and DateOfVisit are kept as strings, so no format is enforced, and callers
        /// must agree on one when writing and parsing.
        /// </summary>
        public string DPOorDCvisitsdate
        {
            get;
            set;
        }

        public int Inpatients_no
        {
            get;
            set;
        }

        public int Medical_Patients
        {
            get;
            set;
        }

        public int Surgical_Patients
        {
            get;
            set;
        }

        public int Awaiting_for_Surgery
        {
            get;
            set;
        }

        public string DVORemarks
        {
            get;
            set;
        }


        public string Activityassignedby
        {
            get;
            set;
        }

        public string DateOfVisit
        {
            get;
            set;
        }

        public string VigilanceofficerName
        {
            get;
            set;
        }

        public string District
        {
            get;
            set;
        }

        /// <summary>
        /// Latitude and Longitude are strings as well; numeric use requires parsing, and an empty
        /// or null value passes through untouched.
        /// </summary>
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

        public int IsDraft
        {
            get;
            set;
        }

        public string PoRemarks
        {
            get;
            set;
        }

        #endregion
    }
}
