/*
 * Fetches MHR download records and SMS content from the member web API. Each method appends its
 * endpoint and query string to Utils.CLSURL. It then gets the response text from a new Utils
 * instance's HttpRequestResponse and deserializes that JSON into a list of business objects with
 * Json.NET. The methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QUABETO.MOBILE_COMMON;
using Xamarin.Forms;

namespace QUABETO.Beneficiary.Model
{
    public class MHRDownloadModel
    {
        public async Task<List<MhrDownloadBO>> GetMhrDownloadData(string urn)
        {
            var url = (Utils.CLSURL + string.Format("api/member/GetMhrDownloadData?urn={0}", urn));
            List<MhrDownloadBO> MhrDownloadBO = new List<MhrDownloadBO>();
            string response = string.Empty;
            Utils util = new Utils();
            // Any failure from the request or from deserialization propagates to the caller, so no
            // partial list is returned.
            try
            {
                response = await util.HttpRequestResponse(url);
                // A JSON null body makes DeserializeObject return null, so callers can get null
                // instead of the empty list set above.
                MhrDownloadBO = JsonConvert.DeserializeObject<List<MhrDownloadBO>>(response);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return MhrDownloadBO;
        }

        public async Task<List<SmsBO>> getSMSContent(string trantype, string status, string userid, string refno, string otp, string mobile)
        {
            // The six arguments map by position to the query keys; for example trantype "T" and
            // status "S" give "?trantype=T&status=S&userid=...".
            var url = (Utils.CLSURL + string.Format("api/member/getSMSContent?trantype={0}&status={1}&userid={2}&refno={3}&otp={4}&mobile={5}", trantype, status, userid, refno, otp, mobile));
            List<SmsBO> SmsBO = new List<SmsBO>();
            string response = string.Empty;
            Utils util = new Utils();
            try
            {
                response = await util.HttpRequestResponse(url);
                SmsBO = JsonConvert.DeserializeObject<List<SmsBO>>(response);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return SmsBO;
        }
    }
}
