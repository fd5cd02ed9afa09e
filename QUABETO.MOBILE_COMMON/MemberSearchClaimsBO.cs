/*
 * Holds one claim row from a member search: entitycode, RefNo, hospital name, bill total, approved
 * amount, claim status, and the submit and authorized dates. All values are plain strings, so
 * amounts and dates arrive unparsed.
 */
using System;

namespace QUABETO.MOBILE_COMMON
{
    public class MemberSearchClaimsBO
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

        public String BillTot
        {
            get { return _billTot; }
            set { _billTot = value; }
        }
        public String ClaimAppAmount
        {
            get { return _claimAppAmount; }
            set { _claimAppAmount = value; }
        }
        public String ClaimStatus
        {
            get { return _claimStatus; }
            set { _claimStatus = value; }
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
        //---From Claim base Entity based ----
        string _entitycode = String.Empty, _refno = String.Empty, _hospname = String.Empty, _billTot = String.Empty;
        /// <summary>
        /// Together with the declaration above, all eight backing fields default to String.Empty,
        /// so a property that was never filled still returns an empty string, not null.
        /// </summary>
        string _claimAppAmount = String.Empty, _claimStatus = String.Empty, _submitDate = String.Empty, _authorizedDate = String.Empty; 
    }
}
