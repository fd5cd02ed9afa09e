/*
 * Runs the server-backed jobs as a user would, against the server that TestDevice starts on a
 * loopback address with seeded data. OTPs are not read from the app; LastSms takes the last digit
 * run that the server printed for a mobile. Prompts are read and dismissed with Alert, and some
 * results are checked against the server directly through LoginModel. The server is started once
 * per process, so its data outlives each test. A test that changes a seeded password restores it
 * before it ends.
 */
using System.IO;
using QUABETO.Beneficiary;
using QUABETO.Beneficiary.View;
using Xamarin.Forms;
using Xunit;

namespace Beneficiary.Tests
{
    /// <summary>The jobs that go through the server replacement, as a user runs them on the device.</summary>
    public class ServerJobTests
    {
        /// <summary>
        /// The URN has 22 digits, so it passes both the length check and the digit check of member
        /// search.
        /// </summary>
        const string Urn = "3301000012345678900001";

        [Fact]
        public void Member_search_shows_the_member_dependents_preauths_and_claims()
        {
            var device = new TestDevice();
            device.Tap("image membersearch.png");
            // Type finds the entry whose placeholder is rendered in angle brackets and types into
            // the element with that number.
            device.Type("URN", Urn);

            device.Tap("(Search)");
            Assert.Contains("MURUGAN K", device.Screen);
            Assert.Contains("Remaining Sum Assured | 420000", device.Screen);
            // Dependents stay hidden until their tab is chosen.
            Assert.DoesNotContain("LAKSHMI M", device.Screen);

            device.Tap("Dependent");
            Assert.Contains("LAKSHMI M", device.Screen);
            Assert.Contains("KARTHIK M", device.Screen);
            // Each tab replaces the member view instead of adding to it.
            Assert.DoesNotContain("MURUGAN K", device.Screen);

            device.Tap("Preauth");
            Assert.Contains("PA/2024/0002", device.Screen);
            // Checks that the tab lists only some preauths and does not show every number that
            // exists.
            Assert.DoesNotContain("PA/2024/0003", device.Screen);

            device.Tap("Claims");
            Assert.Contains("CL/2024/0001", device.Screen);
        }

        [Fact]
        public void Member_search_finds_the_family_by_mobile_and_prompts_for_no_data()
        {
            var device = new TestDevice();
            device.Do("open MemberSearch");
            // A mobile number alone is enough to find the family.
            device.Type("MobileNo", "9840000002");

            device.Tap("(Search)");
            Assert.Contains("SELVI P", device.Screen);
            Assert.Contains("Remaining Sum Assured | 470000", device.Screen);

            device.Tap("Dependent");
            Assert.Contains("PANDIAN S", device.Screen);
        }

        /// <summary>
        /// Each row trips one check. For example, "33010000123456789000AB" has 22 characters, so it
        /// passes the length rule and fails only on its letters. The last row passes the local
        /// checks, so its prompt comes from the empty server reply.
        /// </summary>
        [Theory]
        [InlineData("", "", "", "Enter Search inputs")]
        [InlineData("12345", "", "", "URN should be 22 digit")]
        [InlineData("33010000123456789000AB", "", "", "URN should be Integer")]
        [InlineData("", "", "98400", "Mobile Number should be 10 digit")]
        [InlineData("", "", "98400000AB", "Mobile Number should be Integer")]
        [InlineData("", "99X9999999", "", "Data not Found")]
        public void Member_search_prompts_for_wrong_input(string urn, string card, string mobile, string prompt)
        {
            var device = new TestDevice();
            device.Do("open MemberSearch");
            // Empty values are still typed, which clears any earlier entry.
            device.Type("URN", urn);
            device.Type("RationCard", card);
            device.Type("MobileNo", mobile);

            device.Tap("(Search)");

            Assert.Equal(prompt, device.Alert());
            // A failed search must leave no member section on screen.
            Assert.DoesNotContain("(Member)", device.Screen);
        }

        [Fact]
        public void Member_search_prompts_for_an_empty_section()
        {
            var device = new TestDevice();
            device.Do("open MemberSearch");
            device.Type("RationCard", "03M0111222");
            device.Tap("(Search)");
            Assert.Contains("Remaining Sum Assured | 500000", device.Screen);

            device.Tap("Dependent");
            // An empty tab raises a prompt instead of an empty list.
            Assert.Equal("No data to display", device.Alert());
            device.Tap("Claims");
            Assert.Equal("No data to display", device.Alert());
            // After the prompts the member section is still shown.
            Assert.Contains("ANBU R", device.Screen);
        }

        [Fact]
        public void Minimum_health_record_sends_an_otp_and_opens_the_discharge_file()
        {
            var device = new TestDevice();
            device.Tap("image MHR.png");
            device.Type("URN", Urn);
            device.Type("Mobile Number", "9840000001");
            // The captcha is the one screen line made of exactly four characters from 2–9 and A–Z;
            // Multiline makes ^ and $ apply to each line.
            string captcha = System.Text.RegularExpressions.Regex.Match(device.Screen, "^([2-9A-Z]{4})$", System.Text.RegularExpressions.RegexOptions.Multiline).Value;
            device.Type("Enter Captcha", captcha);

            device.Tap("(Generate OTP)");
            // LastSms takes the trailing run of four or more digits from the last SMS line for
            // that mobile.
            device.Type("Enter the 4 Digit OTP No", TestDevice.LastSms("9840000001"));
            device.Tap("(View)");
            Assert.Contains("Coronary angioplasty", device.Screen);

            // Tapping the file name downloads it under the external storage folder that TestDevice
            // points at its sdcard directory.
            device.Tap("(DS_PA20240002.pdf)");
            string saved = Path.Combine(TestDevice.Data, "sdcard", "TNBeneficiary", "DS_PA20240002.pdf");
            // A saved PDF begins with the %PDF header, so the whole file was written.
            Assert.StartsWith("%PDF", File.ReadAllText(saved));
            // The device opens the file with a VIEW intent that carries the file URI and the PDF
            // MIME type.
            Assert.Contains("android.intent.action.VIEW file://" + saved + " (application/pdf)", TestDevice.Output);

            // A name without a known extension is saved, found and opened as a .jpg.
            IDownload download = DependencyService.Get<IDownload>();
            // Calls the download service directly to save the same server file under a name with
            // no extension.
            download.DownloadFile(Utils.CLSURL, "DS_PA20240002.pdf", true, "discharge", "CLAIMS").Wait();
            Assert.True(download.OpenFile("discharge").Result);
            // The file lands in the same folder as the PDF.
            Assert.Contains("android.intent.action.VIEW file://" + Path.Combine(Path.GetDirectoryName(saved), "discharge.jpg"), TestDevice.Output);
        }

        [Fact]
        public void Minimum_health_record_refuses_a_wrong_captcha_and_a_wrong_otp()
        {
            var device = new TestDevice();
            device.Do("open MHRDownload");
            device.Type("URN", Urn);
            device.Type("Mobile Number", "98400");
            device.Tap("(Generate OTP)");
            // The captcha is still empty at this point, so the mobile length is checked before the
            // captcha.
            Assert.Equal("Mobile No should be 10 digit", device.Alert());

            device.Type("Mobile Number", "9840000001");
            // Five characters can never match the four-character captcha.
            device.Type("Enter Captcha", "ZZZZ1");
            device.Tap("(Generate OTP)");
            Assert.Equal("Enter the correct captcha text", device.Alert());

            // Reads the expected captcha from the app resources instead of the screen.
            string captcha = (string)Application.Current.Resources["MHRCaptcha"];
            device.Type("Enter Captcha", captcha);
            device.Tap("(Generate OTP)");
            string otp = TestDevice.LastSms("9840000001");
            // Picks a value that always differs from the sent OTP: 1234, or 4321 when the OTP is
            // 1234.
            device.Type("Enter the 4 Digit OTP No", otp == "1234" ? "4321" : "1234");
            device.Tap("(View)");
            Assert.Equal("Enter the correct OTP No", device.Alert());
            // The record stays hidden after a wrong OTP.
            Assert.DoesNotContain("Coronary angioplasty", device.Screen);
        }

        [Theory]
        [InlineData("SingleSpeciality")]
        [InlineData("MultipleSpeciality")]
        public void Hospital_lists_refuse_a_search_shorter_than_three_letters(string page)
        {
            var device = new TestDevice();
            device.Do("open " + page);
            string full = device.Screen;

            device.Type("Search", "Ma");
            device.Tap("(Search)");

            Assert.Equal("Please enter minimum 3 letters to search", device.Alert());
            // Apart from the typed text the screen is unchanged, so a two-letter search filters
            // nothing.
            Assert.Equal(full.Replace("<Search> ", "<Search> Ma"), device.Screen);
        }

        [Fact]
        public void Diagnostic_centres_of_a_district_match_the_search()
        {
            var device = new TestDevice();
            // Signs in through the login tile before the page is opened.
            device.Tap("image login.png");
            device.Do("open DiagnosticCenters");

            // Chooses the item at index 2 in the picker labelled "Select District:".
            device.Pick("Select District", 2);
            Assert.Contains("Anna Nagar Scans", device.Screen);
            Assert.Contains("Guindy Diagnostics", device.Screen);
            Assert.DoesNotContain("Madurai Scan Centre", device.Screen);

            // With index 0 the search spans both districts, as the results that follow show.
            device.Pick("Select District", 0);
            device.Type("Search Text", "MRI");
            device.Tap("(Search)");
            Assert.Contains("Anna Nagar Scans", device.Screen);
            Assert.Contains("Madurai Scan Centre", device.Screen);
            Assert.DoesNotContain("Guindy Diagnostics", device.Screen);
        }

        /// <summary>
        /// Each row gives a page, an entry that must survive the search, one that must drop out,
        /// and the search text; the texts mix case and include a plain number.
        /// </summary>
        [Theory]
        [InlineData("SingleSpeciality", "Chennai Eye Care Hospital", "Madurai Kidney Centre", "chen")]
        [InlineData("MultipleSpeciality", "Kovai Medical Centre", "Madurai Meenakshi Hospital", "Kovai")]
        [InlineData("ContactIC", "S. Meena", "R. Anand", "Rajaji")]
        [InlineData("ContactDPO", "Dr. M. Sathish", "Dr. P. Latha", "salem")]
        [InlineData("ContactDcList", "N. Kumar", "T. Arul", "COIMBATORE")]
        [InlineData("ContactDMO", "Dr. B. Vasuki", "Dr. C. Ganesh", "Vasuki")]
        [InlineData("ContactDVO", "J. Mohan", "L. Priya", "9444000501")]
        [InlineData("SampleGrid", "Dr. V. Ramesh", "Dr. M. Sathish", "chennai")]
        public void Lists_come_from_the_directory_whole_and_narrow_by_search(string page, string kept, string dropped, string search)
        {
            var device = new TestDevice();
            device.Do("open " + page);
            Assert.Contains(kept, device.Screen);
            // Both entries are listed before any search, so the page loads the whole list.
            Assert.Contains(dropped, device.Screen);

            device.Type("Search", search);
            device.Tap("(Search)");

            Assert.Contains(kept, device.Screen);
            // After the search the list is narrowed to matches.
            Assert.DoesNotContain(dropped, device.Screen);
        }

        [Fact]
        public void New_user_is_created_with_the_otp_from_the_gateway_and_returns_to_login()
        {
            var device = new TestDevice();
            device.Tap("image register.png");
            device.Type("UserName", "Arun");
            device.Type("Mobile No", "9123400001");
            device.Type("Email", "arun@example.com");
            // The security question is chosen by its index in the picker.
            device.Pick("Security Question List", 6);
            device.Type("Security Answer", "Rex");

            device.Tap("(Generate OTP)");
            device.Type("Verify OTP", TestDevice.LastSms("9123400001"));
            // A correct OTP reveals the password entries.
            device.Tap("(Verify OTP)");
            device.Type("Password", "Passw0rd!");
            device.Type("ReEnterPassword", "Passw0rd!");
            device.Tap("(Submit)");

            Assert.Equal("User Created Sucessfully", device.Alert());
            Assert.IsType<RootMenuPage>(Application.Current.MainPage);
            // Checks that the new credentials sign in, which proves the user was stored.
            Assert.True(new LoginModel().GetUserDetails("9123400001", "Passw0rd!").Result.IsUserExist);
        }

        [Fact]
        public void New_user_prompts_for_a_registered_mobile_and_a_wrong_otp()
        {
            var device = new TestDevice();
            device.Do("open NewUser");
            device.Type("UserName", "Kavitha");
            device.Type("Mobile No", "9876500001");
            device.Type("Email", "kavitha@example.com");
            device.Tap("(Generate OTP)");
            // The missing security question is reported before the mobile is checked with the
            // server.
            Assert.Equal("Please Select Security Question", device.Alert());

            device.Pick("Security Question List", 6);
            device.Type("Security Answer", "Tommy");
            device.Tap("(Generate OTP)");
            // This mobile is already registered in the seeded data.
            Assert.Equal("User Already Exits. Change Mobile No", device.Alert());

            device.Type("Mobile No", "9123400002");
            device.Tap("(Generate OTP)");
            device.Type("Verify OTP", TestDevice.LastSms("9123400002") == "1234" ? "4321" : "1234");
            device.Tap("(Verify OTP)");
            Assert.Equal("Invalid OTP, try again", device.Alert());
            // After a wrong OTP the password entries stay hidden.
            Assert.DoesNotContain("<Password>", device.Screen);
        }

        [Fact]
        public void Forget_password_checks_the_details_and_stores_a_new_password()
        {
            var device = new TestDevice();
            device.Do("open ForgetPassword");
            device.Type("Mobile No", "9876500002");
            device.Type("Email", "ravi@example.com");
            device.Pick("Security Question List", 1);
            device.Type("Security Answer", "wrong");
            device.Tap("(Reset Password)");
            // One wrong answer is enough to refuse the reset.
            Assert.Equal("The Credintials are mismatching. Please provide the correct information.", device.Alert());

            device.Type("Security Answer", "St. Mary's");
            device.Tap("(Reset Password)");
            device.Type("Enter Password", "NewSecret1");
            device.Type("ReEnter Password", "NewSecret2");
            device.Tap("(Change Password)");
            // The two new passwords are compared before anything is sent.
            Assert.Equal("Password Does not Match", device.Alert());

            device.Type("ReEnter Password", "NewSecret1");
            device.Tap("(Change Password)");
            Assert.Equal("Password Changed Sucessfully", device.Alert());
            Assert.True(new LoginModel().GetUserDetails("9876500002", "NewSecret1").Result.IsUserExist);
            // The old password must stop working once the new one is stored.
            Assert.False(new LoginModel().GetUserDetails("9876500002", "Secret@456").Result.IsUserExist);
        }

        [Fact]
        public void Change_password_needs_the_right_old_password()
        {
            var device = new TestDevice();
            // "signin" sets the current user without using the login screen.
            device.Do("signin 9876500001");
            device.Do("open ChangePassword");
            device.Type("Enter Old Password", "Wrong@123");
            device.Type("Enter New Password", "Changed@1");
            device.Type("ReEnter New Password", "Changed@1");
            device.Tap("(Change Password)");
            Assert.Equal("Password not Changed", device.Alert());

            device.Type("Enter Old Password", "Secret@123");
            device.Tap("(Change Password)");
            Assert.Equal("Password Changed Sucessfully", device.Alert());
            Assert.True(new LoginModel().GetUserDetails("9876500001", "Changed@1").Result.IsUserExist);
            // Restores the seeded password, because the server keeps its data for the rest of the
            // process and other tests sign in as this user.
            new LoginModel().ChangePassword("9876500001", "Changed@1", "Secret@123").Wait();
        }

        [Fact]
        public void User_profile_loads_the_stored_profile_and_updates_it()
        {
            var device = new TestDevice();
            device.Do("signin 9876500001");
            string host = Utils.HostCheckDomain;
            // Points the host check at an address other than the server's, so opening the profile
            // times out.
            Utils.HostCheckDomain = "127.0.0.4";
            device.Do("open UserProfile");
            // Restored straight after the page opens, so the following steps reach the server
            // again.
            Utils.HostCheckDomain = host;
            Assert.Equal(Utils.err_timeout, device.Alert());

            device.Do("open UserProfile");
            Assert.Contains("<UserName> Kavitha R", device.Screen);
            Assert.Contains("<Security Answer> Tommy", device.Screen);

            device.Type("UserName", "Kavitha Raman");
            device.Type("Email", "not-an-email");
            device.Tap("(Update)");
            // A malformed email is refused before any update is sent.
            Assert.Equal("Invalid Email", device.Alert());

            device.Type("Email", "kavitha.raman@example.com");
            device.Tap("(Update)");
            // A successful update returns to the side-menu app.
            Assert.IsType<RootMenuPage>(Application.Current.MainPage);
            Assert.Equal("Kavitha Raman", new LoginModel().GetUserProfile("9876500001").Result.UserName);
        }

        [Fact]
        public void Sample_shell_menu_opens_its_pages_and_error_handling_asks_the_server()
        {
            var device = new TestDevice();
            device.Do("open RootPage");
            var pages = new (string item, System.Type page)[]
            {
                ("Test Page", typeof(TestPage)),
                ("SQLite Sample", typeof(SQLiteSample)),
                ("Home", typeof(Home)),
                ("Error Handling", typeof(ErrorHandling)),
            };
            foreach (var (item, page) in pages)
            {
                device.Do("drawer");
                // Menu rows render between cell bars, and the number before the row selects it.
                device.Do("select " + device.Number("| " + item + " |"));
                Assert.IsType(page, device.Page);
            }

            device.Tap("(Call Web api/Exception Handling)");
            // The error-handling page gets its reply from the server.
            Assert.Equal("Validation Successful", device.Alert());

            device.Do("drawer");
            device.Do("select " + device.Number("| Login |"));
            // The shell's Login item leads to the side-menu app.
            Assert.IsType<RootMenuPage>(Application.Current.MainPage);
        }

        [Fact]
        public void Test_page_hides_its_overlay_after_its_delay()
        {
            var device = new TestDevice();
            device.Do("open TestPage");
            Assert.Contains("loader.gif", device.Screen);

            // Lets 10.5 seconds pass on the device, past the delay of the overlay.
            device.Do("wait 10.5");

            Assert.DoesNotContain("loader.gif", device.Screen);
        }

        [Fact]
        public void Registration_opens_the_shell_with_the_otp_sent_to_the_mobile_only()
        {
            var device = new TestDevice();
            device.Do("open Registration");
            device.Tap("(Generate OTP)");
            // Without a mobile number, Generate OTP shows the general error and the OTP entry
            // stays hidden.
            Assert.Equal(Utils.err_exception, device.Alert());
            Assert.DoesNotContain("Enter OTP", device.Screen);

            // The entry has no placeholder, so it is reached as the element numbered just before
            // the button; for example, if the button is [5], text goes to [4].
            device.Do("type " + (device.Number("(Generate OTP)") - 1) + " 9123400003");
            device.Tap("(Generate OTP)");
            Assert.Contains("Enter OTP", device.Screen);

            device.Do("type " + (device.Number("(Verify OTP)") - 1) + " 123456");
            device.Tap("(Verify OTP)");
            // A six-digit guess that differs from the sent OTP is refused.
            Assert.Equal("Invalid OTP", device.Alert());

            device.Do("type " + (device.Number("(Verify OTP)") - 1) + " " + TestDevice.LastSms("9123400003"));
            device.Tap("(Verify OTP)");
            // A correct OTP opens the sample shell rather than the side-menu app.
            Assert.IsType<RootPage>(Application.Current.MainPage);
        }
    }
}
