/*
 * Carries one MhrDownloadBO row: entitycode, RefNo, member and hospital names, admission and
 * discharge dates, a DischargeFile value and PackagePro. It is a plain property bag, and each
 * getter returns its private string field unchanged.
 */
using System;

namespace QUABETO.MOBILE_COMMON
{
    public class MhrDownloadBO
    {
        public String entitycode
        {
            get { return _entitycode; }
            set { _entitycode = value; }
        }

        public String RefNo
        {
            get { return _refno; }
            set { _refno = value; }
        }


        public String MemberName
        {
            get { return _memberName; }
            set { _memberName = value; }
        }

        public String AdmissionDate
        {
            get { return _admissionDate; }
            set { _admissionDate = value; }
        }
        public String DischargeDate
        {
            get { return _dischargeDate; }
            set { _dischargeDate = value; }
        }
        public String HospName
        {
            get { return _hospName; }
            set { _hospName = value; }
        }

        public String DischargeFile
        {
            get { return _dischargeFile; }
            set { _dischargeFile = value; }
        }

        public String PackagePro
        {
            get { return _packagePro; }
            set { _packagePro = value; }
        }

        /// <summary>
        /// All eight backing fields start as String.Empty, so a new instance reads as empty
        /// strings; the dates and DischargeFile are not parsed or checked here.
        /// </summary>
        string _entitycode = String.Empty, _refno = String.Empty, _memberName = String.Empty, _admissionDate = String.Empty;
        string _dischargeDate = String.Empty, _hospName = String.Empty, _dischargeFile = String.Empty, _packagePro = String.Empty;
    }
}
