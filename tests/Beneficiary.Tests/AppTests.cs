/*
 * Drives the app through a TestDevice and checks the jobs that need no server data: the landing
 * tiles, the login switch to the side-menu app, the drawer groups, the language toggles, the
 * device intents, back handling, the local sign-in store and permissions. TestDevice renders the
 * screen as text in which tappable elements carry a bracketed number, and Tap finds the last
 * number shown before a given text. Each test builds a new TestDevice, which starts the phone
 * again. The server is started only once per process, and tests run one at a time because the app
 * keeps global state. Results are read from the current page type, Application.Current.MainPage,
 * the screen text, alerts, and the console output collected in TestDevice.Output.
 */
using System;
using QUABETO.Beneficiary;
using QUABETO.Beneficiary.View;
using Xamarin.Forms;
using Xunit;

namespace Beneficiary.Tests
{
    /// <summary>The jobs that the app does on the device alone: start, tiles, menus, back, local store.</summary>
    public class AppTests
    {
        /// <summary>
        /// The register tile must be the first numbered element on the landing screen.
        /// </summary>
        [Fact]
        public void Start_shows_the_landing_page_with_its_tiles()
        {
            var device = new TestDevice();

            // The name is qualified because the imported System namespace also has a type named
            // Index.
            Assert.IsType<QUABETO.Beneficiary.View.Index>(device.Page);
            Assert.Contains("[1] image register.png", device.Screen);
            Assert.Contains("Salient Features", device.Screen);
        }

        /// <summary>The tiles that Index and MainHome share, with the page each opens.</summary>
        public static TheoryData<string, Type> SharedTiles => new TheoryData<string, Type>
        {
            { "eligibility.png", typeof(Eligibility) },
            { "Enrollment.png", typeof(Enroll) },
            { "MHR.png", typeof(MHRDownload) },
            { "membersearch.png", typeof(MemberSearch) },
            { "contactus.png", typeof(ContactUs) },
            { "salient.png", typeof(SalientFeatures) },
        };

        /// <summary>
        /// Adds the two tiles that only the landing page has to the shared set; the login tile is
        /// expected to reach MainHome.
        /// </summary>
        [Theory]
        [MemberData(nameof(SharedTiles))]
        [InlineData("register.png", typeof(NewUser))]
        [InlineData("login.png", typeof(MainHome))]
        public void Landing_tiles_open_their_pages(string tile, Type page)
        {
            var device = new TestDevice();

            // Image tiles render as "image " plus the file name, so the prefix keeps the lookup on
            // the tile rather than on other text that holds the same file name.
            device.Tap("image " + tile);

            // Assert.IsType with a Type needs the exact type, so a subclass of the expected page
            // fails.
            Assert.IsType(page, device.Page);
        }

        [Fact]
        public void Login_goes_on_to_the_side_menu_app()
        {
            var device = new TestDevice();

            device.Tap("image login.png");

            // The login tile swaps the application's root for the side-menu app; device.Page still
            // reports the inner page, which is MainHome.
            Assert.IsType<RootMenuPage>(Application.Current.MainPage);
        }

        [Theory]
        [MemberData(nameof(SharedTiles))]
        public void Home_tiles_open_the_pages_of_the_landing_tiles(string tile, Type page)
        {
            var device = new TestDevice();
            device.Tap("image login.png");
            // Confirms that login reached MainHome before a tile is tapped, so a failure here
            // points at login rather than at the tile.
            Assert.IsType<MainHome>(device.Page);

            device.Tap("image " + tile);

            Assert.IsType(page, device.Page);
        }

        [Fact]
        public void Side_menu_expands_one_group_at_a_time_and_opens_each_item()
        {
            var device = new TestDevice();
            device.Tap("image login.png");
            device.Do("drawer");

            // Tapping a group header expands it, so its items appear on the rendered screen.
            device.Tap("Beneficiary");
            Assert.Contains("Member Search", device.Screen);
            device.Tap("Contact Us");
            // Opening Contact Us must collapse Beneficiary, which proves that only one group is
            // expanded at a time.
            Assert.DoesNotContain("Member Search", device.Screen);
            Assert.Contains("District Project Officers", device.Screen);
            device.Do("drawer");

            // Item texts are matched as substrings of the rendered menu, so they must be spelled
            // exactly as the menu shows them.
            var items = new (string group, string item, Type page)[]
            {
                ("Home", "Home", typeof(MainHome)),
                ("Beneficiary", "Member Search", typeof(MemberSearch)),
                ("Beneficiary", "Minimal Health Record", typeof(MHRDownload)),
                ("Beneficiary", "Eligibility", typeof(Eligibility)),
                ("Beneficiary", "How To Enroll", typeof(Enroll)),
                ("Beneficiary", "How To Link Aadhaar with URN", typeof(LinkAadhar)),
                ("Hospital/DC List", "Single Speciality", typeof(SingleSpeciality)),
                ("Hospital/DC List", "Mulitiple Speciality", typeof(MultipleSpeciality)),
                ("Hospital/DC List", "Diagnostic Center", typeof(DiagnosticCenters)),
                ("Contact Us", "Insurance Coordinator", typeof(ContactIC)),
                ("Contact Us", "District Project Officers", typeof(ContactDPO)),
                ("Contact Us", "District Coordinator", typeof(ContactDcList)),
                ("Contact Us", "DMO", typeof(ContactDMO)),
                ("Contact Us", "DVO", typeof(ContactDVO)),
            };
            foreach (var (group, item, page) in items)
            {
                device.Do("drawer");
                // Rows render as a bracket number, then the item between cell bars; the pattern
                // ties the text to one whole row, not to part of a longer label.
                string row = "] | " + item + " |";
                // The group is tapped only when the row is absent, because the group opened for
                // the previous item may already list it.
                if (!device.Screen.Contains(row))
                    device.Tap(group);
                // "select" picks the list row by its number, so selection goes through the list
                // rather than through a tap.
                device.Do("select " + device.Number(row));
                Assert.IsType(page, device.Page);
            }
        }

        [Fact]
        public void Info_pages_show_Tamil_first_and_switch_languages()
        {
            var device = new TestDevice();
            // Each page is opened by its class name, not through the menus.
            foreach (string page in new[] { "Eligibility", "Enroll", "LinkAadhar", "SalientFeatures", "ContactUs" })
            {
                device.Do("open " + page);
                string tamil = device.Screen;
                // The character class is the Tamil Unicode block, so the page must open showing
                // Tamil script.
                Assert.Matches("[\u0B80-\u0BFF]", tamil);

                device.Tap("English");
                // Tamil characters may still appear on their own, but no run of three Tamil
                // characters may remain after the switch to English.
                Assert.DoesNotMatch("[\u0B80-\u0BFF]{3}", device.Screen.Replace(tamil, ""));
                Assert.NotEqual(tamil, device.Screen);

                device.Tap("Tamil");
                // Switching back must rebuild exactly the first screen, so the toggle loses no
                // content.
                Assert.Equal(tamil, device.Screen);
            }
            device.Do("open GradeLegend");
            Assert.Contains("Grading Legend", device.Screen);
        }

        [Fact]
        public void Customer_care_hands_the_number_address_and_text_to_the_device()
        {
            var device = new TestDevice();
            device.Do("open CustomerCare");

            device.Tap("1800 555 0100");
            device.Tap("helpdesk@welfarecover.example");
            device.Tap("Say Hello To Us");

            // Taps on the contact details are turned into device actions, which the device prints
            // to the console that TestDevice.Output collects.
            Assert.Contains("ACTION_DIAL tel:1800 555 0100", TestDevice.Output);
            Assert.Contains("mailto:helpdesk@welfarecover.example", TestDevice.Output);
            // The SMS action carries the number and the prefilled body together in one line.
            Assert.Contains("smsto:+91 5550100100 sms_body: Welcome to Welfare Cover", TestDevice.Output);
        }

        [Fact]
        public void Back_returns_pages_to_the_menu_and_exits_from_home_on_yes()
        {
            var device = new TestDevice();
            device.Tap("image eligibility.png");

            // Back from a page opened from a landing tile leads into the side-menu app at
            // MainHome, not back to the landing page.
            device.Do("back");
            Assert.IsType<RootMenuPage>(Application.Current.MainPage);
            Assert.IsType<MainHome>(device.Page);

            device.Do("back");
            // Alert returns the prompt and answers it; "no" must leave the phone open.
            Assert.Equal("Do you want to exit the app.", device.Alert("no"));
            Assert.False(device.Phone.Closed);

            device.Do("back");
            // A second back at home shows the prompt again, and answering "yes" closes the phone.
            device.Alert("yes");
            Assert.True(device.Phone.Closed);
        }

        [Fact]
        public void Local_sign_in_store_saves_selects_and_truncates_rows()
        {
            var device = new TestDevice();
            device.Do("open SQLiteSample");
            // "type" addresses entries by their number directly, so 1 and 2 are the name and
            // password entries in screen order.
            device.Do("type 1 alice");
            device.Do("type 2 secret-1");

            device.Tap("(Add)");
            // Alert answers "ok" unless told otherwise, which closes the message so the next tap
            // reaches the page.
            Assert.Equal("Saved", device.Alert());
            device.Tap("(Select)");
            Assert.Equal("Selected", device.Alert());
            // After Select, entry 1 shows the stored user name again.
            Assert.Contains("[1] <> alice", device.Screen);

            device.Do("type 2 secret-2");
            device.Tap("(Update)");
            Assert.Equal("Updated", device.Alert());
            // Reads the store directly, so the test checks that the update reached storage and not
            // just the screen; .Result blocks until the read finishes.
            Assert.Equal("secret-2", new LoginData().GetItem().Result.Password);

            device.Tap("(Truncate)");
            Assert.Equal("Truncated", device.Alert());
            device.Tap("(Select)");
            // After Truncate no row exists, so Select must report failure.
            Assert.Equal("Select Failed", device.Alert());
        }

        [Fact]
        public void Logout_empties_the_store_and_forgets_the_user()
        {
            var device = new TestDevice();
            // Seeds a stored sign-in row first, so the test can prove that logout removes it.
            new LoginData().SaveItem(new SignedIn { ID = 1, UserName = "bob" }).Wait();
            device.Tap("image login.png");
            // Stands in for the user ID that a real sign-in leaves in the app resources.
            Application.Current.Resources["UserID"] = "9876500001";
            var menu = (RootMenuPage)Application.Current.MainPage;

            // Calls the phone directly, which skips the render and the null-result check that Do
            // performs.
            device.Phone.Execute("drawer");
            ((RootMenuList)menu.Master).ListView.SelectedItem = new QUABETO.Beneficiary.ViewModels.SubMenuViewModel(new QUABETO.Beneficiary.Model.SubMenu("Logout", 72));
            // Lets the async work of the selection handler finish before the state is checked.
            device.Phone.RunUntilIdle();

            Assert.NotSame(menu, Application.Current.MainPage);
            Assert.False(Application.Current.Resources.ContainsKey("UserID"));
            // An emptied store makes GetItem yield null.
            Assert.Null(new LoginData().GetItem().Result);
        }

        [Fact]
        public void Storage_permission_is_missing_until_requested_from_the_device()
        {
            var device = new TestDevice();
            IUtil util = DependencyService.Get<IUtil>();
            // A freshly started device reports the permission as not yet granted.
            Assert.False(util.CheckStoragePermission());

            util.GetPermission();

            Assert.True(util.CheckStoragePermission());
            // The request is seen only through the permission names that the device prints.
            Assert.Contains("requested: android.permission.ACCESS_NETWORK_STATE, android.permission.INTERNET", TestDevice.Output);
        }
    }
}
