/*
 * Holds one preauth row from a member search: entitycode, RefNo, hospital name, total approved
 * amount, preauth status, and the submit and authorized dates. It matches the claim record except
 * that it has no bill total, and everything is stored as text without validation.
 */
using System;

namespace QUABETO.MOBILE_COMMON
{
    public class MemberSearchPreauthBO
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

        public String Hospname
        {
            get { return _hospname; }
            set { _hospname = value; }
        }
        public String TotalAppAmount
        {
            get { return _totalAppAmount; }
            set { _totalAppAmount = value; }
        }
        public String PreauthStatus
        {
            get { return _preauthStatus; }
            set { _preauthStatus = value; }
        }

        public String SubmitDate
        {
            get { return _submitDate; }
            set { _submitDate = value; }
        }

        public String AuthorizedDate
        {
            get { return _authorizedDate; }
            set { _authorizedDate = value; }
        }
        //----------------------------Preauth Base Enity based data-----
        string _entitycode = String.Empty, _refno = String.Empty, _hospname = String.Empty, _totalAppAmount = String.Empty;
        /// <summary>
        /// Together with the declaration above, all seven backing fields begin as String.Empty, so
        /// unset properties read as empty strings rather than null.
        /// </summary>
        string _preauthStatus = String.Empty, _submitDate = String.Empty, _authorizedDate = String.Empty;
    }
}
