/*
 * Looks up member details, sum-insured data, preauth records and claims records through the member
 * web API. Each method appends its endpoint to Utils.CLSURL. It fetches the response text with a
 * fresh Utils instance and deserializes it with Json.NET into a list of the matching business
 * object. Methods keep no shared state, so they can be called in any order. Request or parse
 * failures are not handled here; they reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QUABETO.MOBILE_COMMON;

namespace QUABETO.Beneficiary.Model
{
    public class MemberSearchModel
    {
        public async Task<List<MemberSearchBO>> GetMemberDetails(string urn, string card, string mobileno)
        {
            // The card argument is sent under the rationcard key; for example urn "U1", card "C2"
            // and mobileno "9" give "GetMemberDetails?urn=U1&rationcard=C2&mobileno=9".
            var url = (Utils.CLSURL + string.Format("api/member/GetMemberDetails?urn={0}&rationcard={1}&mobileno={2}", urn, card, mobileno));
            List<MemberSearchBO> MemberSearchBO = new List<MemberSearchBO>();
            string response = string.Empty;
            Utils util = new Utils();
            try
            {
                response = await util.HttpRequestResponse(url);
                // If the body is JSON null, DeserializeObject returns null and replaces the empty
                // list initialised above.
                MemberSearchBO = JsonConvert.DeserializeObject<List<MemberSearchBO>>(response);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return MemberSearchBO;
        }

        public async Task<List<MemberSearchBsiBO>> GetSumInsuredDetails()
        {
            // With no format arguments string.Format returns the path unchanged, so this endpoint
            // is requested without any query parameters.
            var url = (Utils.CLSURL + string.Format("api/member/GetSumInsuredDetails"));
            List<MemberSearchBsiBO> MemberSearchBsiBO = new List<MemberSearchBsiBO>();
            string response = string.Empty;
            Utils util = new Utils();
            try
            {
                response = await util.HttpRequestResponse(url);
                MemberSearchBsiBO = JsonConvert.DeserializeObject<List<MemberSearchBsiBO>>(response);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return MemberSearchBsiBO;
        }

        public async Task<List<MemberSearchBsiBO>> getSearchBsiDetails(string urn, string card)
        {
            // Uses the same urn and rationcard pair as GetPreauthDetails and GetClaimsDetails.
            var url = (Utils.CLSURL + string.Format("api/member/getSearchBsiDetails?urn={0}&rationcard={1}", urn, card));
            List<MemberSearchBsiBO> MemberSearchBsiBO = new List<MemberSearchBsiBO>();
            string response = string.Empty;
            Utils util = new Utils();
            try
            {
                // The response is expected to be a JSON array; a single object or other shape
                // makes deserialization throw, and the exception reaches the caller.
                response = await util.HttpRequestResponse(url);
                MemberSearchBsiBO = JsonConvert.DeserializeObject<List<MemberSearchBsiBO>>(response);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return MemberSearchBsiBO;
        }

        public async Task<List<MemberSearchPreauthBO>> GetPreauthDetails(string urn, string card)
        {
            // Builds the preauth query from urn and card exactly as the BSI and claims lookups do.
            var url = (Utils.CLSURL + string.Format("api/member/GetPreauthDetails?urn={0}&rationcard={1}", urn, card));
            List<MemberSearchPreauthBO> MemberSearchPreauthBO = new List<MemberSearchPreauthBO>();
            string response = string.Empty;
            Utils util = new Utils();
            try
            {
                response = await util.HttpRequestResponse(url);
                MemberSearchPreauthBO = JsonConvert.DeserializeObject<List<MemberSearchPreauthBO>>(response);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return MemberSearchPreauthBO;
        }

        public async Task<List<MemberSearchClaimsBO>> GetClaimsDetails(string urn, string card)
        {
            // Differs from GetPreauthDetails only in the endpoint name and the type the result is
            // deserialized into.
            var url = (Utils.CLSURL + string.Format("api/member/GetClaimsDetails?urn={0}&rationcard={1}", urn, card));
            List<MemberSearchClaimsBO> MemberSearchClaimsBO = new List<MemberSearchClaimsBO>();
            string response = string.Empty;
            Utils util = new Utils();
            try
            {
                response = await util.HttpRequestResponse(url);
                MemberSearchClaimsBO = JsonConvert.DeserializeObject<List<MemberSearchClaimsBO>>(response);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return MemberSearchClaimsBO;
        }
    }
}
