/*
 * Fetches searchable contact and facility directories from one remote service and turns each XML
 * reply into a list of business objects. Every method follows the same path: build a URL whose
 * name parameter picks the directory and whose search parameter carries the URL-encoded query,
 * download it with a WebClient, parse it into an XmlDocument with external resolution off, and map
 * each /posts/post element's children onto a fresh object. The methods share no state and can be
 * called in any order. None of the async methods awaits anything, so the download and the parse
 * both run on the caller's thread before the task is returned.
 */
using Plugin.Connectivity;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using QUABETO.MOBILE_COMMON;

namespace QUABETO.Beneficiary.Model
{
    /// <summary>
    /// Has no fields; each call creates its own client and document, so concurrent calls share
    /// nothing.
    /// </summary>
    public class ContactModel
    {
        /// <summary>
        /// Returns one entry per post with Sno, Hospname, Name, District and Contact filled; Email,
        /// ID, Scores and Grade are left unset. A reply with no post elements yields an empty list.
        /// </summary>
        public async Task<List<ContactBo>> GetICList(string search)
        {
            string xmlString = string.Empty;
            // The using block disposes the client as soon as the text is downloaded, before
            // parsing starts. A network or HTTP error makes DownloadString throw WebException,
            // which surfaces when the returned task is awaited.
            using (WebClient client = new WebClient())
            {  
                // Only search is encoded, so a space or '&' in it stays inside the one parameter;
                // for example "a&b" is sent as a%26b rather than starting a new parameter.
                xmlString = client.DownloadString("http://directory-service.example/linkDetails.php?name=ic&search=" + WebUtility.UrlEncode(search));  
            }
            List<ContactBo> listcontact = new List<ContactBo>();
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, any DTD or external entity that the reply references is not
            // fetched while loading.
            xmlDocument.XmlResolver = null;
            // LoadXml throws XmlException when the reply is empty or not well-formed XML.
            xmlDocument.LoadXml(xmlString);
            // The XPath is absolute, so only post elements directly under a root named posts are
            // read; any other shape yields no entries.
            foreach (XmlNode node in xmlDocument.SelectNodes("/posts/post"))
            {
                ContactBo contact = new ContactBo();
                // Child lookup by indexer is case-sensitive and returns null when the element is
                // absent, so a post missing any of these children makes InnerText throw and the
                // whole call fails instead of skipping that post.
                contact.Sno = node["SNO"].InnerText;
                contact.Hospname = node["Hospname"].InnerText;
                contact.Name = node["NAME"].InnerText;
                contact.District = node["DISTRICT"].InnerText;
                contact.Contact = node["CONTACT"].InnerText;

                listcontact.Add(contact);
            }
            return listcontact;
        }

        /// <summary>
        /// Unlike the IC list, this reply uses mixed-case element names and carries an email;
        /// Project_officer goes into Name and Hospname stays unset.
        /// </summary>
        public async Task<List<ContactBo>> GetDPO(string search)
        {
            string xmlString = string.Empty;
            using (WebClient client = new WebClient())
            {
                xmlString = client.DownloadString("http://directory-service.example/linkDetails.php?name=dpo&search=" + WebUtility.UrlEncode(search));
            }
            List<ContactBo> listcontact = new List<ContactBo>();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xmlString);
            foreach (XmlNode node in xmlDocument.SelectNodes("/posts/post"))
            {
                ContactBo contact = new ContactBo();
                contact.Sno = node["S_no"].InnerText;
                contact.Name = node["Project_officer"].InnerText;
                contact.District = node["District"].InnerText;
                contact.Contact = node["Contact_Number"].InnerText;
                contact.Email = node["Email_ID"].InnerText;

                listcontact.Add(contact);
            }
            return listcontact;
        }

        /// <summary>
        /// Same shape as GetDPO but reads Name_Dc, Contact and Email; any of the five children
        /// missing throws as in GetICList.
        /// </summary>
        public async Task<List<ContactBo>> GetDcList(string search)
        {
            string xmlString = string.Empty;
            using (WebClient client = new WebClient())
            {
                xmlString = client.DownloadString("http://directory-service.example/linkDetails.php?name=dc&search=" + WebUtility.UrlEncode(search));
            }
            List<ContactBo> listcontact = new List<ContactBo>();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xmlString);
            foreach (XmlNode node in xmlDocument.SelectNodes("/posts/post"))
            {
                ContactBo contact = new ContactBo();
                contact.Sno = node["S_no"].InnerText;
                contact.Name = node["Name_Dc"].InnerText;
                contact.District = node["District"].InnerText;
                contact.Contact = node["Contact"].InnerText;
                contact.Email = node["Email"].InnerText;

                listcontact.Add(contact);
            }
            return listcontact;
        }

        /// <summary>
        /// Reads the same upper-case elements as GetICList except Hospname, which is left unset.
        /// </summary>
        public async Task<List<ContactBo>> GetDMO(string search)
        {
            string xmlString = string.Empty;
            using (WebClient client = new WebClient())
            {
                xmlString = client.DownloadString("http://directory-service.example/linkDetails.php?name=dmo&search=" + WebUtility.UrlEncode(search));
            }
            List<ContactBo> listcontact = new List<ContactBo>();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xmlString);
            foreach (XmlNode node in xmlDocument.SelectNodes("/posts/post"))
            {
                ContactBo contact = new ContactBo();
                contact.Sno = node["SNO"].InnerText;
                contact.Name = node["NAME"].InnerText;
                contact.District = node["DISTRICT"].InnerText;
                contact.Contact = node["CONTACT"].InnerText;

                listcontact.Add(contact);
            }
            return listcontact;
        }

        /// <summary>
        /// Identical mapping to GetDMO; only the name parameter in the URL differs, so both
        /// directories must return SNO, NAME, DISTRICT and CONTACT.
        /// </summary>
        public async Task<List<ContactBo>> GetDVO(string search)
        {
            string xmlString = string.Empty;
            using (WebClient client = new WebClient())
            {
                xmlString = client.DownloadString("http://directory-service.example/linkDetails.php?name=dvo&search=" + WebUtility.UrlEncode(search));
            }
            List<ContactBo> listcontact = new List<ContactBo>();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xmlString);
            foreach (XmlNode node in xmlDocument.SelectNodes("/posts/post"))
            {
                ContactBo contact = new ContactBo();
                contact.Sno = node["SNO"].InnerText;
                contact.Name = node["NAME"].InnerText;
                contact.District = node["DISTRICT"].InnerText;
                contact.Contact = node["CONTACT"].InnerText;

                listcontact.Add(contact);
            }
            return listcontact;
        }

        /// <summary>
        /// Maps facility rows rather than people: ID, Hospname, DISTRICT, Scores and Grade, all
        /// kept as raw text; Name, Contact and Email stay unset.
        /// </summary>
        public async Task<List<ContactBo>> GetSingleSpeciality(string search)
        {
            string xmlString = string.Empty;
            using (WebClient client = new WebClient())
            {
                xmlString = client.DownloadString("http://directory-service.example/linkDetails.php?name=single&search=" + WebUtility.UrlEncode(search));
            }
            List<ContactBo> listcontact = new List<ContactBo>();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xmlString);
            foreach (XmlNode node in xmlDocument.SelectNodes("/posts/post"))
            {
                ContactBo contact = new ContactBo();
                contact.ID = node["ID"].InnerText;
                contact.Hospname = node["Hospname"].InnerText;
                contact.District = node["DISTRICT"].InnerText;
                contact.Scores = node["Scores"].InnerText;
                contact.Grade = node["Grade"].InnerText;
                listcontact.Add(contact);
            }
            return listcontact;
        }

        /// <summary>
        /// Same mapping as GetSingleSpeciality; the two differ only in name=multiple, so a change
        /// to the reply's elements must be applied to both.
        /// </summary>
        public async Task<List<ContactBo>> GetMultipleSpeciality(string search)
        {
            string xmlString = string.Empty;
            using (WebClient client = new WebClient())
            {
                xmlString = client.DownloadString("http://directory-service.example/linkDetails.php?name=multiple&search=" + WebUtility.UrlEncode(search));
            }
            List<ContactBo> listcontact = new List<ContactBo>();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xmlString);
            foreach (XmlNode node in xmlDocument.SelectNodes("/posts/post"))
            {
                ContactBo contact = new ContactBo();
                contact.ID = node["ID"].InnerText;
                contact.Hospname = node["Hospname"].InnerText;
                contact.District = node["DISTRICT"].InnerText;
                contact.Scores = node["Scores"].InnerText;
                contact.Grade = node["Grade"].InnerText;
                listcontact.Add(contact);
            }
            return listcontact;
        }

        /// <summary>
        /// Filters by district as well as by text and fills a DiagnosticCentersBO with seven
        /// fields, all as raw strings, Rate included.
        /// </summary>
        public async Task<List<DiagnosticCentersBO>> GetDiagnosticCenters(string dist_code, string search)
        {
            string xmlString = string.Empty;
            using (WebClient client = new WebClient())
            {
                // dist_code is appended as given, so it must already be valid inside a query
                // string, such as a short code like CN; search is still encoded.
                xmlString = client.DownloadString("http://directory-service.example/linkDetails.php?name=dcenter&dcode=" + dist_code + "&search=" + WebUtility.UrlEncode(search));
            }
            List<DiagnosticCentersBO> listcontact = new List<DiagnosticCentersBO>();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xmlString);
            foreach (XmlNode node in xmlDocument.SelectNodes("/posts/post"))
            {
                DiagnosticCentersBO centers = new DiagnosticCentersBO();
                centers.District = node["District"].InnerText;
                centers.Diagnostic_Centers = node["Diagnostic_centers"].InnerText;
                centers.Address = node["Address"].InnerText;
                // The element read is Procedures, plural, while the property it fills is
                // Procedure.
                centers.Procedure = node["Procedures"].InnerText;
                centers.Rate = node["Rate"].InnerText;
                centers.LO_Name = node["LO_name"].InnerText;
                centers.LO_Number = node["LO_number"].InnerText;
                listcontact.Add(centers);
            }
            return listcontact;
        }
    }
}
