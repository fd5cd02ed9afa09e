// The data of the server replacement: users in memory, loaded from data/users.json; members,
// pre-authorisations, claims, hospital stays and the directory lists from the other files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QUABETO.MOBILE_COMMON;

namespace Server
{
    public class User
    {
        public string UserID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string MobileNo { get; set; }
        public string EmailId { get; set; }
        public string SecurityQues { get; set; }
        public string SecurityAns { get; set; }
    }

    public class Data
    {
        readonly string folder;
        readonly List<User> users;
        readonly List<MemberSearchBO> members;
        readonly decimal schemeSumInsured;
        readonly JObject directory;

        public List<JObject> Preauths { get; }
        public List<JObject> Claims { get; }
        public List<JObject> Stays { get; }

        public Data(string folder)
        {
            this.folder = folder;
            users = Read<List<User>>("users.json");
            members = Read<List<MemberSearchBO>>("members.json");
            Preauths = Read<List<JObject>>("preauths.json");
            Claims = Read<List<JObject>>("claims.json");
            Stays = Read<List<JObject>>("stays.json");
            schemeSumInsured = Read<JObject>("scheme.json").Value<decimal>("SumInsured");
            directory = Read<JObject>("directory.json");
        }

        T Read<T>(string name)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(folder, name)));
        }

        #region Users

        User Find(string userID)
        {
            return users.FirstOrDefault(u => u.UserID == userID);
        }

        public bool IsUserAvailable(string mobileNo, string email)
        {
            lock (users)
                return !users.Any(u => u.MobileNo == mobileNo || string.Equals(u.EmailId, email, StringComparison.OrdinalIgnoreCase));
        }

        public string CreateUser(User user)
        {
            lock (users)
            {
                if (string.IsNullOrEmpty(user.UserID) || string.IsNullOrEmpty(user.Password))
                    return "User details are incomplete.";
                if (Find(user.UserID) != null || users.Any(u => u.MobileNo == user.MobileNo))
                    return "User already exists.";
                users.Add(user);
                return "User created Successfully.";
            }
        }

        /// <summary>The user's profile; with a password given, only when it matches.</summary>
        public UserBO GetUser(string userID, string password)
        {
            lock (users)
            {
                User user = Find(userID);
                if (user == null || (password != null && user.Password != password))
                    return new UserBO { IsUserExist = false };
                return new UserBO { IsUserExist = true, UserName = user.UserName, EmailId = user.EmailId, SecurityQues = user.SecurityQues, SecurityAns = user.SecurityAns };
            }
        }

        public UserBO VerifyUser(string userID, string mobileNo, string email, string question, string answer)
        {
            lock (users)
            {
                User user = Find(userID);
                bool match = user != null && user.MobileNo == mobileNo
                    && string.Equals(user.EmailId, email, StringComparison.OrdinalIgnoreCase)
                    && user.SecurityQues == question
                    && string.Equals(user.SecurityAns, answer, StringComparison.OrdinalIgnoreCase);
                return new UserBO { IsUserExist = match };
            }
        }

        /// <summary>Sets a new password; with the old one given, only when it matches.</summary>
        public string ChangePassword(string userID, string oldPassword, string newPassword)
        {
            lock (users)
            {
                User user = Find(userID);
                if (user == null)
                    return "User not found.";
                if (oldPassword != null && user.Password != oldPassword)
                    return "Old Password is incorrect.";
                if (string.IsNullOrEmpty(newPassword))
                    return "New Password is empty.";
                user.Password = newPassword;
                return "Password Changed Successful.";
            }
        }

        public string UpdateUser(string userID, string userName, string email, string question, string answer)
        {
            lock (users)
            {
                User user = Find(userID);
                if (user == null)
                    return "User not found.";
                user.UserName = userName;
                user.EmailId = email;
                user.SecurityQues = question;
                user.SecurityAns = answer;
                return "User Profile Updated Successfully.";
            }
        }

        #endregion

        #region Members

        /// <summary>All who share the ration card of the member that matches any key given.</summary>
        public List<MemberSearchBO> Family(string urn, string rationCard, string mobileNo)
        {
            MemberSearchBO member = members.FirstOrDefault(m => (!string.IsNullOrEmpty(urn) && m.URN == urn)
                || (!string.IsNullOrEmpty(rationCard) && m.IdCardNo == rationCard)
                || (!string.IsNullOrEmpty(mobileNo) && m.MobileNo == mobileNo));
            if (member == null)
                return new List<MemberSearchBO>();
            return members.Where(m => m.IdCardNo == member.IdCardNo).ToList();
        }

        /// <summary>The rows of one member, found by URN, else by ration card.</summary>
        public List<T> RowsOf<T>(List<JObject> rows, string urn, string rationCard)
        {
            MemberSearchBO member = members.FirstOrDefault(m => !string.IsNullOrEmpty(urn) ? m.URN == urn : m.IdCardNo == rationCard);
            if (member == null)
                return new List<T>();
            return rows.Where(r => (string)r["URN"] == member.URN).Select(r => r.ToObject<T>()).ToList();
        }

        /// <summary>The sum insured with the total approved so far, of a family or of the whole scheme.</summary>
        public List<MemberSearchBsiBO> SumInsured(List<MemberSearchBO> family)
        {
            if (family != null && family.Count == 0)
                return new List<MemberSearchBsiBO>();
            decimal approved = Preauths
                .Where(r => family == null || family.Any(m => m.URN == (string)r["URN"]))
                .Sum(r => decimal.Parse((string)r["TotalAppAmount"]));
            return new List<MemberSearchBsiBO> { new MemberSearchBsiBO { SumInsuredAmt = schemeSumInsured.ToString(), ApprovedAmt = approved.ToString() } };
        }

        /// <summary>The path of a file the server holds, or null; names cannot leave the files folder.</summary>
        public string FilePath(string type, string innerFolder, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;
            string path = Path.Combine(folder, "files", Path.GetFileName(type ?? ""), Path.GetFileName(innerFolder ?? ""), Path.GetFileName(fileName));
            return File.Exists(path) ? path : null;
        }

        #endregion

        #region Directory

        /// <summary>
        /// The list of that name as &lt;posts&gt;&lt;post&gt;...: the rows that contain the search, case
        /// aside; for dcenter, only the district whose code is dcode (all for SD).
        /// </summary>
        public string Directory(string name, string search, string districtCode)
        {
            IEnumerable<JObject> rows = (directory[name ?? ""] as JArray)?.Cast<JObject>() ?? Enumerable.Empty<JObject>();
            if (!string.IsNullOrEmpty(search))
                rows = rows.Where(r => r.Properties().Any(p => ((string)p.Value).IndexOf(search.Trim(), StringComparison.OrdinalIgnoreCase) >= 0));
            if (name == "dcenter" && !string.IsNullOrEmpty(districtCode) && districtCode != "SD")
            {
                string district = (string)directory["districtCodes"][districtCode];
                rows = rows.Where(r => string.Equals((string)r["District"], district, StringComparison.OrdinalIgnoreCase));
            }
            var posts = new XElement("posts", rows.Select(r => new XElement("post", r.Properties().Select(p => new XElement(p.Name, (string)p.Value)))));
            return new XDocument(posts).ToString();
        }

        #endregion
    }
}
