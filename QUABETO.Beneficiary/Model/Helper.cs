/*
 * Groups small helpers: two regex checks for digit-only and email-shaped input, a password
 * transform handed to Encrypt.FE_Symmetric, and two static factories that build fixed
 * security-question and district lists, each with a placeholder first entry. The class keeps no
 * state, so one Helper can be shared or created per call.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace QUABETO.Beneficiary.Model
{
    public class Helper
    {
        /// <summary>
        /// True only for one or more ASCII digits: "0042" passes, while "", "-5" and "1.5" fail. A
        /// null input throws ArgumentNullException from Regex. Because $ also matches before a
        /// final newline, "12\n" passes.
        /// </summary>
        public bool IsNumeric(string input)
        {
            return Regex.IsMatch(input, "^[0-9]+$");
        }

        public bool IsEmail(string Email)
        {
            Regex regex = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
            if (regex.IsMatch(Email))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public string EncryptPassword(string password)
        {
            Encrypt.FE_Symmetric encrypt = new Encrypt.FE_Symmetric();
            // The same string is passed as both arguments of EncryptData, and whatever that call
            // returns is returned unchanged.
            return encrypt.EncryptData(password, password);
        }

        /// <summary>
        /// Builds a new list on every call, so callers may change it without affecting others. Key
        /// 1, "Select One", is a placeholder, and Keys 2–8 hold the questions.
        /// </summary>
        public static List<SecuirtyQuestion> getSecurityQuestions()
        {
            List<SecuirtyQuestion> questions = new List<SecuirtyQuestion>() {
                new SecuirtyQuestion(){Key=1,Value="Select One" },
                new SecuirtyQuestion(){Key=2,Value="What was the name of your first school?" },
                new SecuirtyQuestion(){Key=3,Value="What was your phone number?" },
                new SecuirtyQuestion(){Key=4,Value="What is your library card number?" },
                new SecuirtyQuestion(){Key=5,Value="Who was your childhood hero?" },
                new SecuirtyQuestion(){Key=6,Value="What is your favourite sports team?" },
                new SecuirtyQuestion(){Key=7,Value="What is your pet's name?" },
                new SecuirtyQuestion(){Key=8,Value="Whats your favorite color?" }
            };
            return questions;
        }

        public static List<DistrictName> getDistrict()
        {
            // Builds a new list of 33 entries on every call, starting with the placeholder SD,
            // "Select District". Keys are two or three letters except QUABETO, and the Value for
            // TVL carries a trailing space that exact comparisons must include.
            List<DistrictName> districts = new List<DistrictName>() {
                new DistrictName(){Key="SD",Value="Select District" },
                new DistrictName(){Key="AR",Value="ARIYALUR" },
                new DistrictName(){Key="CN",Value="CHENNAI" },
                new DistrictName(){Key="CM",Value="COIMBATORE" },
                new DistrictName(){Key="CL",Value="CUDDALORE" },
                new DistrictName(){Key="DP",Value="DHARMAPURI" },
                new DistrictName(){Key="DG",Value="DINDIGUL" },
                new DistrictName(){Key="ED",Value="ERODE" },
                new DistrictName(){Key="KP",Value="KANCHEEPURAM" },
                new DistrictName(){Key="KK",Value="KANYAKUMARI" },
                new DistrictName(){Key="KR",Value="KARUR" },
                new DistrictName(){Key="KG",Value="KRISHNAGIRI" },
                new DistrictName(){Key="MR",Value="MADURAI" },
                new DistrictName(){Key="NP",Value="NAGAPATTINAM" },
                new DistrictName(){Key="NK",Value="NAMAKKAL" },
                new DistrictName(){Key="NG",Value="NILGIRIS" },
                new DistrictName(){Key="PB",Value="PERAMBALUR" },
                new DistrictName(){Key="PK",Value="PUDUKKOTTAI" },
                new DistrictName(){Key="RP",Value="RAMANATHAPURAM" },
                new DistrictName(){Key="SM",Value="SALEM" },
                new DistrictName(){Key="SG",Value="SIVAGANGAI" },
                new DistrictName(){Key="TJ",Value="THANJAVUR" },
                new DistrictName(){Key="QUABETO",Value="THENI" },
                new DistrictName(){Key="TVL",Value="THIRUVALLUR " },
                new DistrictName(){Key="TR",Value="THIRUVARUR" },
                new DistrictName(){Key="TY",Value="TIRUCHIRAPPALLI" },
                new DistrictName(){Key="TV",Value="TIRUNELVELI" },
                new DistrictName(){Key="TP",Value="TIRUPUR" },
                new DistrictName(){Key="TM",Value="TIRUVANNAMALAI" },
                new DistrictName(){Key="TC",Value="TUTICORIN" },
                new DistrictName(){Key="VL",Value="VELLORE" },
                new DistrictName(){Key="VPM",Value="VILLUPURAM" },
                new DistrictName(){Key="VN",Value="VIRUDHUNAGAR" }
            };
            return districts;
        }
    }
}
