using System;

namespace QUABETO.MOBILE_COMMON
{
    /// <summary>
    /// A user of the app as the login service returns it. Text fields start as String.Empty;
    /// IsUserExist is false until the service says the user was found.
    /// </summary>
    public class UserBO
    {
        public bool IsUserExist
        {
            get { return _isUserExist; }
            set { _isUserExist = value; }
        }

        public String UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public String EmailId
        {
            get { return _emailId; }
            set { _emailId = value; }
        }

        public String SecurityQues
        {
            get { return _securityQues; }
            set { _securityQues = value; }
        }

        public String SecurityAns
        {
            get { return _securityAns; }
            set { _securityAns = value; }
        }

        bool _isUserExist;
        string _userName = String.Empty, _emailId = String.Empty, _securityQues = String.Empty, _securityAns = String.Empty;
    }
}
