// Replacement of the servers the app calls, which can't be had here: the Beneficiary web API
// (/QUABETO.Beneficiary.WEB_API/api/...), the contact directory (/linkDetails.php) and the SMS
// gateway (/api/v4/). It listens on http://127.0.0.1:80 unless --urls says otherwise, answers
// from the data files under data/, and delivers each SMS as a line on its output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using QUABETO.MOBILE_COMMON;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        public static WebApplication Build(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
                builder.WebHost.UseUrls("http://127.0.0.1:80");
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            WebApplication app = builder.Build();
            var data = new Data(Path.Combine(AppContext.BaseDirectory, "data"));

            const string api = "/QUABETO.Beneficiary.WEB_API/api/";
            app.MapGet(api + "login/GetUserAvailable", (string mobileNo, string emailID) => Json(data.IsUserAvailable(mobileNo, emailID)));
            app.MapGet(api + "login/CreateUser", (string userId, string userName, string password, string mobileNo, string eMailId, string securityQues, string securityAns) =>
                Json(data.CreateUser(new User { UserID = userId, UserName = userName, Password = password, MobileNo = mobileNo, EmailId = eMailId, SecurityQues = securityQues, SecurityAns = securityAns })));
            app.MapGet(api + "login/GetUserDetails", (string userID, string password) => Json(data.GetUser(userID, password)));
            app.MapGet(api + "login/GetUserProfile", (string userID) => Json(data.GetUser(userID, null)));
            app.MapGet(api + "login/VerifyUserDetails", (string userID, string MobileNo, string eMail, string secQuestion, string secAnswer) =>
                Json(data.VerifyUser(userID, MobileNo, eMail, secQuestion, secAnswer)));
            app.MapGet(api + "login/ForgetPassword", (string userID, string newPassword) => Json(data.ChangePassword(userID, null, newPassword)));
            app.MapGet(api + "login/ChangePassword", (string userID, string oldPassword, string newPassword) => Json(data.ChangePassword(userID, oldPassword, newPassword)));
            app.MapGet(api + "login/UpdateUser", (string userID, string userName, string eMailId, string securityQues, string securityAns) =>
                Json(data.UpdateUser(userID, userName, eMailId, securityQues, securityAns)));

            app.MapGet(api + "member/GetMemberDetails", (string urn, string rationcard, string mobileno) => Json(data.Family(urn, rationcard, mobileno)));
            app.MapGet(api + "member/GetPreauthDetails", (string urn, string rationcard) => Json(data.RowsOf<MemberSearchPreauthBO>(data.Preauths, urn, rationcard)));
            app.MapGet(api + "member/GetClaimsDetails", (string urn, string rationcard) => Json(data.RowsOf<MemberSearchClaimsBO>(data.Claims, urn, rationcard)));
            app.MapGet(api + "member/getSearchBsiDetails", (string urn, string rationcard) => Json(data.SumInsured(data.Family(urn, rationcard, null))));
            app.MapGet(api + "member/GetSumInsuredDetails", () => Json(data.SumInsured(null)));
            app.MapGet(api + "member/GetMhrDownloadData", (string urn) => Json(data.RowsOf<MhrDownloadBO>(data.Stays, urn, null)));
            app.MapGet(api + "member/getSMSContent", (string trantype, string status, string refno, string otp, string mobile) =>
            {
                Sms(mobile, "Your OTP for " + trantype + " " + status + " of " + refno + " is " + otp);
                return Json(new List<SmsBO> { new SmsBO { InsertStatus = "Y" } });
            });
            app.MapGet(api + "Downloads/DownloadFile", (string fileName, string innerFolder, string type) =>
            {
                string file = data.FilePath(type, innerFolder, fileName);
                return file == null ? Results.NotFound() : Results.File(File.ReadAllBytes(file), "application/octet-stream", Path.GetFileName(file));
            });

            app.MapGet("/linkDetails.php", (string name, string search, string dcode) => Results.Content(data.Directory(name, search, dcode), "text/xml", Encoding.UTF8));

            app.MapGet("/api/v4/", (string method, string to, string message) =>
            {
                if (method != "sms" || string.IsNullOrEmpty(to))
                    return Results.BadRequest();
                Sms(to, message);
                return Results.Text("{\"status\":\"OK\",\"message\":\"Campaign of 1 numbers Submitted successfully.\"}\n", "application/json");
            });
            return app;
        }

        static IResult Json(object value)
        {
            return Results.Text(JsonConvert.SerializeObject(value), "application/json", Encoding.UTF8);
        }

        /// <summary>The only way this machine delivers an SMS: a line on the server's output.</summary>
        static void Sms(string mobile, string message)
        {
            Console.WriteLine("SMS to " + mobile + ": " + message);
        }
    }
}
