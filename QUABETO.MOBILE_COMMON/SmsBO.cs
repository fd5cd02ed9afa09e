using System;

namespace QUABETO.MOBILE_COMMON
{
    /// <summary>
    /// The answer of the SMS service: InsertStatus tells whether the message was queued.
    /// </summary>
    public class SmsBO
    {
        public String InsertStatus
        {
            get { return _insertStatus; }
            set { _insertStatus = value; }
        }

        string _insertStatus = String.Empty;
    }
}
