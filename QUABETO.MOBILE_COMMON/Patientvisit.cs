/*
 * Holds one patient visit record: beneficiary and patient details, smart card number and
 * CMCHISRefID, hospital, treatment plan and dates, procedure, satisfaction and money-collection
 * answers, attachment fields, patient status, who assigned the activity, the officer, district,
 * location and draft state. It is a property bag with no logic. It ends with the same assignment,
 * officer, location, IsDraft and PoRemarks fields as Hospitalvisit.
 */
namespace QUABETO.MOBILE_COMMON
{
   public class Patientvisit
    {
        #region PROPERTIES

        public string VisitID
        {
            get;
            set;
        }

        public string BeneficiaryRefID
        {
            get;
            set;
        }

        public string PatientName
        {
            get;
            set;
        }

        /// <summary>
        /// Age is a string here, so any numeric check or range rule must be applied by whoever
        /// reads or writes it.
        /// </summary>
        public string Age
        {
            get;
            set;
        }

        public string Gender
        {
            get;
            set;
        }

        public string MobileNo
        {
            get;
            set;
        }

        public string SmartCardNo
        {
            get;
            set;
        }

        public string CMCHISRefID
        {
            get;
            set;
        }

        public string HospitalName
        {
            get;
            set;
        }

        public string TreatmentPlan
        {
            get;
            set;
        }
        /// <summary>
        /// The admission, surgery and discharge dates are separate strings with no ordering check,
        /// so nothing stops a discharge date earlier than the admission date.
        /// </summary>
        public string DateofAdmission
        {
            get;
            set;
        }

        public string DateofSurgery
        {
            get;
            set;
        }

        public string DateofDischarge
        {
            get;
            set;
        }

        public string Procedure
        {
            get;
            set;
        }

        public string ProcedureID
        {
            get;
            set;
        }

        /// <summary>
        /// TreatmentSatisfied and MoneyCollection are ints that read 0 when unset; what other
        /// values mean is decided outside this class.
        /// </summary>
        public int TreatmentSatisfied
        {
            get;
            set;
        }

        public string TreatmentComplaintletter
        {
            get;
            set;
        }

        public int MoneyCollection
        {
            get;
            set;
        }

        /// <summary>
        /// Amountcollected is an int, so fractional amounts cannot be stored here.
        /// </summary>
        public int Amountcollected
        {
            get;
            set;
        }

        public string Copyofbillstoupload
        {
            get;
            set;
        }

        public string MoneyCollectionletter
        {
            get;
            set;
        }

        public string PatientStatus
        {
            get;
            set;
        }

        public string UploadPatientPhoto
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
