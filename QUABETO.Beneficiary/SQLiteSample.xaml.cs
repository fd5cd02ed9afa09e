/*
 * A page for a single login record kept through LoginData, with buttons to save, update, read back
 * and clear it. Each button handler first shows the busy overlay with TogglePrg(true). It then
 * runs the data call on a thread-pool task and posts the result back to the main thread, where it
 * shows an alert, updates the two entry fields and hides the overlay again. The entry fields and
 * the overlay views are the only page state the handlers share. Network exceptions are shown to
 * the user, and any other exception is only logged.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUABETO.Beneficiary
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SQLiteSample : ContentPage
    {
        public SQLiteSample()
        {
            // Builds the XAML-declared elements (txtUserName, txtPassword, prglayout, Rly) that
            // every handler below reads or writes, so it must run before any of them.
            InitializeComponent();
        }
        /// <summary>
        /// Shows or hides prglayout and Rly together, and the default argument hides them. Each
        /// handler calls it with true on entry and with false in every completion and catch branch,
        /// so no outcome leaves the overlay on screen.
        /// </summary>
        public void TogglePrg(bool flag = false)
        {
            prglayout.IsVisible = flag;
            Rly.IsVisible = flag;
        }
        /// <summary>
        /// Saves a record built from the entry fields with the fixed ID 1 and UserSigned 0, so
        /// repeated saves and the update handler all refer to the same key.
        /// </summary>
        private void btnAdd_Clicked(object sender, EventArgs e)
        {
            TogglePrg(true);
            // The await runs inside Task.Run, so every change to controls or alerts after it goes
            // through Device.BeginInvokeOnMainThread.
            Task.Run(async () => {
                try
                {
                    var loginData = new LoginData();
                    var obj = new SignedIn()
                    {
                        ID = 1,
                        UserName = txtUserName.Text,
                        Password = txtPassword.Text,
                        UserSigned = 0
                    };

                    var result = await loginData.SaveItem(obj);
                    // Any positive count counts as success: a result of 1 shows "Saved" and clears
                    // both fields, while 0 shows "Saved Failed" and keeps the typed text so it can
                    // be retried.
                    if (result > 0)
                        Device.BeginInvokeOnMainThread(() => {
                            DisplayAlert(Utils.AlertHeader, "Saved", "Ok");
                            txtUserName.Text = string.Empty;
                            txtPassword.Text = string.Empty;
                            TogglePrg(false);
                        });
                    else
                        Device.BeginInvokeOnMainThread(() => {
                            DisplayAlert(Utils.AlertHeader, "Saved Failed", "Ok");
                            TogglePrg(false);
                        });
                }
                catch (NoInternetExcepiton ex)
                {
                    // This catch sits before the NetworkTimeoutException and Exception handlers,
                    // so its message is shown instead of falling into the general log-only branch.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayAlert(Utils.AlertHeader, ex.Message, "Ok");
                        TogglePrg(false);
                    });
                }
                catch (NetworkTimeoutException ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayAlert(Utils.AlertHeader, ex.Message, "Ok");
                        TogglePrg(false);
                    });
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Unexpected exceptions are handed to the platform IUtil service obtained
                        // from DependencyService; the user gets no alert, only the overlay
                        // disappears.
                        DependencyService.Get<IUtil>().LogError(ex);
                        TogglePrg(false);
                    });
                }
            });
        }
        /// <summary>
        /// Uses the same ID 1 as the add handler, so it targets the record that Add wrote rather
        /// than one chosen by the user.
        /// </summary>
        private void btnUpdate_Clicked(object sender, EventArgs e)
        {
            TogglePrg(true);
            Task.Run(async () => {
                try
                {
                    var loginData = new LoginData();
                    var obj = new SignedIn()
                    {
                        ID = 1,
                        UserName = txtUserName.Text,
                        Password = txtPassword.Text,
                        UserSigned = 0
                    };

                    var result = await loginData.UpdateItem(obj);
                    // A positive count shows "Updated" and clears the fields; 0 shows "Update
                    // Failed" and leaves them filled.
                    if (result > 0)
                        Device.BeginInvokeOnMainThread(() => {
                            DisplayAlert(Utils.AlertHeader, "Updated", "Ok");
                            txtUserName.Text = string.Empty;
                            txtPassword.Text = string.Empty;
                            TogglePrg(false);
                        });
                    else
                        Device.BeginInvokeOnMainThread(() => {
                            DisplayAlert(Utils.AlertHeader, "Update Failed", "Ok");
                            TogglePrg(false);
                        });
                }
                catch (NoInternetExcepiton ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayAlert(Utils.AlertHeader, ex.Message, "Ok");
                        TogglePrg(false);
                    });
                }
                catch (NetworkTimeoutException ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayAlert(Utils.AlertHeader, ex.Message, "Ok");
                        TogglePrg(false);
                    });
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DependencyService.Get<IUtil>().LogError(ex);
                        TogglePrg(false);
                    });
                }
            });
        }
        /// <summary>
        /// Reads back the one stored record through GetItem, which takes no key, and copies its
        /// values into the entry fields.
        /// </summary>
        private void btnSelect_Clicked(object sender, EventArgs e)
        {
            TogglePrg(true);
            Task.Run(async () => {
                try
                {
                    var loginData = new LoginData();
                    var SignedInUser = await loginData.GetItem();
                    // A null result means no record came back, which leads to "Select Failed" with
                    // the fields left as they were.
                    if (SignedInUser != null)
                        Device.BeginInvokeOnMainThread(() => {
                            DisplayAlert(Utils.AlertHeader, "Selected", "Ok");
                            txtUserName.Text = SignedInUser.UserName;
                            txtPassword.Text = SignedInUser.Password;
                            TogglePrg(false);
                        });
                    else
                        Device.BeginInvokeOnMainThread(() => {
                            DisplayAlert(Utils.AlertHeader, "Select Failed", "Ok");
                            TogglePrg(false);
                        });
                }
                catch (NoInternetExcepiton ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayAlert(Utils.AlertHeader, ex.Message, "Ok");
                        TogglePrg(false);
                    });
                }
                catch (NetworkTimeoutException ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayAlert(Utils.AlertHeader, ex.Message, "Ok");
                        TogglePrg(false);
                    });
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DependencyService.Get<IUtil>().LogError(ex);
                        TogglePrg(false);
                    });
                }
            });
        }
        /// <summary>
        /// Deletes every stored record through DeleteAllItem and clears the fields only when the
        /// returned count is positive.
        /// </summary>
        private void btnTruncate_Clicked(object sender, EventArgs e)
        {
            TogglePrg(true);
            Task.Run(async () => {
                try
                {
                    var loginData = new LoginData();

                    var result = await loginData.DeleteAllItem();
                    // When the table is already empty the count is 0, so this reports "Truncated
                    // Failed" even though nothing remained to delete.
                    if (result > 0)
                        Device.BeginInvokeOnMainThread(() => {
                            // The fields are cleared before the alert is raised, so they are
                            // already empty while the message is on screen.
                            txtPassword.Text = string.Empty;
                            txtUserName.Text = string.Empty;
                            DisplayAlert(Utils.AlertHeader, "Truncated", "Ok");
                            TogglePrg(false);
                        });
                    else
                        Device.BeginInvokeOnMainThread(() => {
                            DisplayAlert(Utils.AlertHeader, "Truncated Failed", "Ok");
                            TogglePrg(false);
                        });
                }
                catch (NoInternetExcepiton ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayAlert(Utils.AlertHeader, ex.Message, "Ok");
                        TogglePrg(false);
                    });
                }
                catch (NetworkTimeoutException ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DisplayAlert(Utils.AlertHeader, ex.Message, "Ok");
                        TogglePrg(false);
                    });
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DependencyService.Get<IUtil>().LogError(ex);
                        TogglePrg(false);
                    });
                }
            });
        }
        /// <summary>
        /// Returning true tells Xamarin.Forms the back press was handled, so no normal pop happens.
        /// Instead the app's MainPage is replaced with a new RootPage built with an empty string,
        /// posted to the main thread.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(() => {
                Application.Current.MainPage = new RootPage("");
            });
            return true;
        }
    }
}
