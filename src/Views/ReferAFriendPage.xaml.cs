/*
 * Lets the user refer a friend and shows the referrals made so far. Each time the page appears it
 * loads referrals from ApiService, marks each one "Yes" or "No" by whether it has a JoinDate, and
 * binds them to viewReferral. Submitting runs validate, which alerts on the first rule that fails.
 * Only if all rules pass does it send the five entry fields to ReferAFriend and show the server's
 * message. On success it clears the fields and reloads the list.
 */
using System;
using System.Threading.Tasks;
using PellaVik.ResponseModels;
using PellaVik.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReferAFriendPage : ContentPage
    {
        public ReferAFriendPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// This runs on every appearance, not only the first, so the list is refreshed whenever the
        /// user returns to the page.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            base.Title = "Refer A Friend";
            this.FillReferralList();
        }

        /// <summary>
        /// As an event handler this is async void; if the API returns null, no alert is shown and
        /// the entries stay as typed.
        /// </summary>
        async void bntReferAFriendSubmit_Clicked(object sender, EventArgs e)
        {
            if (await this.validate())
            {
                ShowLoading(true);
                ApiService api = new ApiService();
                SimpleResponseModel result = await api.ReferAFriend(txtFirstName.Text, txtLastName.Text, txtCountryCode.Text, txtFriendMobile.Text, txtEmail.Text);
                ShowLoading(false);
                if (result != null)
                {
                    await Application.Current.MainPage.DisplayAlert("", result.Message, "Ok");
                    // Fields are cleared and the list reloaded only when the server reports
                    // success, so on failure the user can correct the entries and resubmit.
                    if (result.Success == true)
                    {
                        txtFirstName.Text = "";
                        txtLastName.Text = "";
                        txtCountryCode.Text = "";
                        txtFriendMobile.Text = "";
                        txtEmail.Text = "";
                        this.FillReferralList();
                    }
                }
            }
        }
        /// <summary>
        /// Checks run in order: first name, then last name, then email format, then that some
        /// contact is present. It stops with an alert at the first failure. Either email or mobile
        /// is enough. For example, an empty email with mobile "5551234" passes, but an email of
        /// "abc" fails even when a mobile is given. Mobile and country code are only checked for
        /// emptiness.
        /// </summary>
        public async Task<bool> validate()
        {
            if (this.txtFirstName.Text == "" || this.txtFirstName.Text == null)
            {
                await Application.Current.MainPage.DisplayAlert("", "Friend's first name required", "Ok");
                return false;
            }
            if (this.txtLastName.Text == "" || this.txtLastName.Text == null)
            {
                await Application.Current.MainPage.DisplayAlert("", "Friend's last name required", "Ok");
                return false;
            }
            bool hasEmail = true;
            bool hasMobile = true;
            if (txtEmail.Text == "" || txtEmail.Text == null)
            {
                hasEmail = false;
            }
            else
            {
                if (!this.IsValidEmail(txtEmail.Text) && txtEmail.Text != "" && txtEmail.Text != null)
                {
                    await Application.Current.MainPage.DisplayAlert("", "Friend's email not valid", "Ok");
                    return false;
                }
                else
                {
                    hasEmail = true;
                }
            }
            if (this.txtFriendMobile.Text == "" || this.txtFriendMobile.Text == null)
            {
                hasMobile = false;
            }
            else
            {
                hasMobile = true;
            }

            // This point is reached only when the email is empty or well-formed.
            if (hasEmail == false && hasMobile == false)
            {
                await Application.Current.MainPage.DisplayAlert("", "Friend's email or mobile required", "Ok");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Errors from the API call or from the loop are caught and shown as an alert. A null
        /// result leaves the current list unchanged.
        /// </summary>
        public async void FillReferralList()
        {
            try
            {
                this.ShowLoading(true);
                ApiService api = new ApiService();
                ReferralListResponseModel result = await api.GetAllReferral();
                this.ShowLoading(false);
                if (result != null)
                {
                    // IsJoined holds display text: "No" when JoinDate is null, "Yes" otherwise.
                    foreach (ReferralListModel item in result.Result)
                    { 
                        if(item.JoinDate == null)
                        {
                            item.IsJoined = "No";
                        }
                        else
                        {
                            item.IsJoined = "Yes";
                        }
                    }
                    this.viewReferral.ItemsSource = result.Result;
                }
            }catch(Exception ex)
            {
                this.ShowLoading(false);
                await Application.Current.MainPage.DisplayAlert("", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Applies the same Yes/No rule as FillReferralList, but to a nullable date.
        /// </summary>
        public string GetJoinStatus(DateTime? value)
        {
            if(value.HasValue)
            {
                return "Yes";
            }
            else
            {
                return "No";
            }
        }

        public void ShowLoading(bool value)
        {
        }
        public bool IsValidEmail(string emailaddress)
        {
            try
            {
                System.Net.Mail.MailAddress m = new System.Net.Mail.MailAddress(emailaddress);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
