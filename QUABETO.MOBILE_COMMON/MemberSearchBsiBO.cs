/*
 * Pairs a sum-insured amount with an approved amount, both kept as strings that start as null; no
 * parsing, and no relation between the two, is enforced.
 */
namespace QUABETO.MOBILE_COMMON
{
    public class MemberSearchBsiBO
    {
        private string _SumInsuredAmt;
        private string _ApprovedAmt;

        public string SumInsuredAmt
        {
            get
            {
                return _SumInsuredAmt;
            }
            set
            {
                _SumInsuredAmt = value;
            }
        }

        public string ApprovedAmt
        {
            get
            {
                return _ApprovedAmt;
            }
            set
            {
                _ApprovedAmt = value;
            }
        }
    }
}
