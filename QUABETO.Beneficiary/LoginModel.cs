/*
 * Wraps the login web API. Each method builds a GET query on Utils.CLSURL, sends it through a
 * fresh Utils.HttpRequestResponse and deserializes the JSON body with Newtonsoft into a bool, a
 * string or a UserBO. Passwords pass through Helper.EncryptPassword first, so only the encrypted
 * text goes into the query. No state is kept between calls. Network failures arrive from Utils as
 * NoInternetExcepiton or NetworkTimeoutException and reach the caller unchanged.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QUABETO.Beneficiary.Model;
using QUABETO.MOBILE_COMMON;

namespace QUABETO.Beneficiary
{
    /// <summary>
    /// Thrown by Utils.CheckInternetConnection with err_noconnection when the device reports no
    /// network at all.
    /// </summary>
    public class NoInternetExcepiton : Exception
    {
        public NoInternetExcepiton(string ErrorMsg) : base(ErrorMsg)
        { }
    }

    /// <summary>
    /// Thrown by Utils with err_timeout when the probe host doesn't answer, when an attempt
    /// outlives its timeout, or when the request task faults.
    /// </summary>
    public class NetworkTimeoutException : Exception
    {
        public NetworkTimeoutException(string ErrorMsg) : base(ErrorMsg)
        { }
    }

    public class LoginModel
    {
        /// <summary>
        /// Queries GetUserAvailable and returns the server's JSON boolean. Both strings are trimmed
        /// before escaping, so a null MobileNo or EmailId throws NullReferenceException before any
        /// request is sent.
        /// </summary>
        public async Task<bool> ValidateNewPatient(int userType, string MobileNo, string EmailId)
        {

            // userType goes in as a plain number; a MobileNo of " 98 76 " is trimmed to "98 76"
            // and escaped to "98%2076".
            string ActionURI = Utils.CLSURL + string.Format("api/login/GetUserAvailable?userType={0}&mobileNo={1}&emailID={2}", userType, Uri.EscapeDataString(MobileNo.Trim()), Uri.EscapeDataString(EmailId.Trim()));
            bool result = false;

            try
            {
                Utils Util = new Utils();
                string responseJson = await Util.HttpRequestResponse(ActionURI);
                result = JsonConvert.DeserializeObject<bool>(responseJson);
            }
            catch (Exception ex)
            {
                // Failures from the request or from the deserializer reach the caller, so the
                // default false is never returned after an error.
                throw ex;
            }

            return result;

        }

        /// <summary>
        /// The ID is trimmed and escaped, and the password is encrypted and trimmed before both go
        /// into the query. The UserBO built from the server's JSON replaces the empty one created
        /// below.
        /// </summary>
        public async Task<UserBO> GetUserDetails(string userID, string password)
        {
            Helper objHelper = new Helper();
            string strEncryptPasswrod = objHelper.EncryptPassword(password);
            string ActionURI = Utils.CLSURL + string.Format("api/login/GetUserDetails?userID={0}&password={1}", Uri.EscapeDataString(userID.Trim()), strEncryptPasswrod.Trim());
            // A JSON body of null makes the method return null, not this empty instance.
            UserBO objBO = new UserBO();

            try
            {
                Utils Util = new Utils();
                string responseJson = await Util.HttpRequestResponse(ActionURI);
                objBO = JsonConvert.DeserializeObject<UserBO>(responseJson);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return objBO;

        }

        /// <summary>
        /// Same request pattern as GetUserDetails, keyed only by the trimmed, escaped ID, with no
        /// password.
        /// </summary>
        public async Task<UserBO> GetUserProfile(string userID)
        {
            string ActionURI = Utils.CLSURL + string.Format("api/login/GetUserProfile?userID={0}", Uri.EscapeDataString(userID.Trim()));
            UserBO objBO = new UserBO();

            try
            {
                Utils Util = new Utils();
                string responseJson = await Util.HttpRequestResponse(ActionURI);
                objBO = JsonConvert.DeserializeObject<UserBO>(responseJson);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return objBO;

        }

        /// <summary>
        /// Registers a user and returns the server's JSON string reply. Every text field is
        /// trimmed, so a null argument throws NullReferenceException before anything is sent.
        /// </summary>
        public async Task<string> CreateUser(string userId, string userName, string password, string mobileNo, string eMailId, string securityQues, string securityAns)
        {
            Helper objHelper = new Helper();
            string strEncryptPasswrod = objHelper.EncryptPassword(password);
            string ActionURI = Utils.CLSURL + string.Format("api/login/CreateUser?userId={0}&userName={1}&password={2}&mobileNo={3}&eMailId={4}&securityQues={5}&securityAns={6}", Uri.EscapeDataString(userId.Trim()), Uri.EscapeDataString(userName.Trim()), strEncryptPasswrod.Trim(), Uri.EscapeDataString(mobileNo.Trim()), Uri.EscapeDataString(eMailId.Trim()), Uri.EscapeDataString(securityQues.Trim()), Uri.EscapeDataString(securityAns.Trim()));
            string result = string.Empty;
            try
            {
                Utils Util = new Utils();
                string responseJson = await Util.HttpRequestResponse(ActionURI);
                result = JsonConvert.DeserializeObject<string>(responseJson);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// All five values are trimmed and escaped, so each must be non-null; the reply is
        /// deserialized into a UserBO.
        /// </summary>
        public async Task<UserBO> VerifyUserDetails(string userID, string MobileNo, string eMail, string secQuestion, string secAnswer)
        {
            string ActionURI = Utils.CLSURL + string.Format("api/login/VerifyUserDetails?userID={0}&MobileNo={1}&eMail={2}&secQuestion={3}&secAnswer={4}", Uri.EscapeDataString(userID.Trim()), Uri.EscapeDataString(MobileNo.Trim()), Uri.EscapeDataString(eMail.Trim()), Uri.EscapeDataString(secQuestion.Trim()), Uri.EscapeDataString(secAnswer.Trim()));
            UserBO objBO = new UserBO();

            try
            {
                Utils Util = new Utils();
                string responseJson = await Util.HttpRequestResponse(ActionURI);
                objBO = JsonConvert.DeserializeObject<UserBO>(responseJson);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return objBO;
        }

        /// <summary>
        /// Neither value is trimmed here, so spaces around the ID are sent as escaped characters.
        /// </summary>
        public async Task<string> ForgetPassword(string userId, string newPassword)
        {
            Helper objHelper = new Helper();
            string strEncryptPasswrod = objHelper.EncryptPassword(newPassword);
            string ActionURI = Utils.CLSURL + string.Format("api/login/ForgetPassword?userID={0}&newPassword={1}", Uri.EscapeDataString(userId), strEncryptPasswrod);
            string result = string.Empty;
            try
            {
                Utils Util = new Utils();
                string responseJson = await Util.HttpRequestResponse(ActionURI);
                result = JsonConvert.DeserializeObject<string>(responseJson);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// The old and new passwords are encrypted separately by one Helper and sent with the
        /// escaped, untrimmed ID.
        /// </summary>
        public async Task<string> ChangePassword(string userID, string oldPassword, string newPassword)
        {
            Helper objHelper = new Helper();
            string strOldPwd = objHelper.EncryptPassword(oldPassword);
            string strNewPwd = objHelper.EncryptPassword(newPassword);
            string ActionURI = Utils.CLSURL + string.Format("api/login/ChangePassword?userID={0}&oldPassword={1}&newPassword={2}", Uri.EscapeDataString(userID), strOldPwd, strNewPwd);
            string result = string.Empty;
            try
            {
                Utils Util = new Utils();
                string responseJson = await Util.HttpRequestResponse(ActionURI);
                result = JsonConvert.DeserializeObject<string>(responseJson);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;

        }
        /// <summary>
        /// No password is involved; values are escaped but not trimmed, so a null value makes
        /// Uri.EscapeDataString throw before the request.
        /// </summary>
        public async Task<string> UpdateUser(string userID, string userName, string eMailId, string securityQues, string securityAns)
        {
            string ActionURI = Utils.CLSURL + string.Format("api/login/UpdateUser?userID={0}&userName={1}&eMailId={2}&securityQues={3}&securityAns={4}", Uri.EscapeDataString(userID), Uri.EscapeDataString(userName), Uri.EscapeDataString(eMailId), Uri.EscapeDataString(securityQues), Uri.EscapeDataString(securityAns));
            string result = string.Empty;
            try
            {
                Utils Util = new Utils();
                string responseJson = await Util.HttpRequestResponse(ActionURI);
                result = JsonConvert.DeserializeObject<string>(responseJson);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
    }
}
