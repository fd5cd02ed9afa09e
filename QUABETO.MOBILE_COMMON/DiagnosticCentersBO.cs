/*
 * Carries one diagnostic-centre entry as text: district, centre, address, procedure, rate, LO_Name
 * and LO_Number. Rate is a string too, so any arithmetic needs the caller to parse it first.
 */
using System;

namespace QUABETO.MOBILE_COMMON
{
    public class DiagnosticCentersBO
    {
        public String District
        {
            get { return _district; }
            set { _district = value; }
        }

        public String Diagnostic_Centers
        {
            get { return _diagnostic_centers; }
            set { _diagnostic_centers = value; }
        }

        public String Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public String Procedure
        {
            get { return _procedure; }
            set { _procedure = value; }
        }


        public String Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }
     

        public String LO_Name
        {
            get { return _lo_name; }
            set { _lo_name = value; }
        }


        public String LO_Number
        {
            get { return _lo_number; }
            set { _lo_number = value; }
        }

        /// <summary>
        /// All seven backing fields default to String.Empty, so an unset property reads as an empty
        /// string, not null.
        /// </summary>
        string _district = String.Empty, _diagnostic_centers = String.Empty, _address = String.Empty;
        string _procedure = String.Empty, _rate = String.Empty, _lo_name = String.Empty, _lo_number = String.Empty;
    }
}
