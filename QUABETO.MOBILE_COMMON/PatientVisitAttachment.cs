/*
 * Groups the file-related strings of a patient visit: a file name, treatment letter, money
 * collection bills, complaint letter and patient photo, each null until set.
 */
namespace QUABETO.MOBILE_COMMON
{
    public class PatientVisitAttachment
    {
        public string strFileName
        {
            get;
            set;
        }
        public string TreatmentLetter
        {
            get;
            set;
        }

        public string MoneyCollectionBills
        {
            get;
            set;
        }

        public string MoneyCollComplaintLetter
        {
            get;
            set;
        }
        public string PatientPhoto
        {
            get;
            set;
        }
    }
}
