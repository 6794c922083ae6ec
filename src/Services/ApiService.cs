/*
 * Wraps each backend HTTP endpoint the app calls in one async method, and all of them share one
 * lazily created HttpClient. Most methods build a request body and send it to
 * CommonUtility.BaseUrl plus a fixed path, then deserialize the reply into a response model and
 * return it to the caller. The JSON bodies come from anonymous objects or request models. The
 * login methods post form fields to the token endpoint, then keep the username, password, token,
 * refresh token and expiry in device storage. Nearly every later call reads the token from
 * Preferences and sets it as the Bearer header on the shared client, and reads the customer id
 * from Preferences with "-1" as the fallback. None of the methods check the HTTP status or catch
 * exceptions, so network failures and unparseable replies reach the caller's await.
 */
using Newtonsoft.Json;
using PellaVik;
using PellaVik.RequestModels;
using PellaVik.ResponseModels;
using PellaVik.Service;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PellaVik.Services
{
    /// <summary>
    /// Every method follows the same pattern: set the auth header, serialize the body, send, read
    /// the reply as a string, deserialize it. Because the client is shared, any header change made
    /// by one method stays in place for the next call.
    /// </summary>
    public class ApiService
    {

        /// <summary>
        /// Backing field for Client. It stays null until the first request, and that one instance
        /// is then reused for the life of this service object.
        /// </summary>
        private HttpClient httpClient;

        /// <summary>
        /// Lazily creates the client on first access and returns the same instance afterwards.
        /// DefaultRequestHeaders therefore carry over between calls made through one ApiService.
        /// </summary>
        HttpClient Client
        {
            get
            {
                // The ?? assignment creates the client only when the field is still null. If two
                // calls race on the first access, each could build its own instance, and whichever
                // is assigned last wins.
                return httpClient ?? (httpClient = new HttpClient());
            }
        }

        /// <summary>
        /// Checks a membership number and phone number before registration. It sets no
        /// Authorization header, but the shared client still sends any Bearer value left by an
        /// earlier call on this instance.
        /// </summary>
        public async System.Threading.Tasks.Task<ValidateCustomerForRegistrationResponse> ValidateCustomerForRegistration(string membershipNo, string phoneNo)
        {
            // Json.NET keeps the anonymous property names as written, so the body looks like
            // {"membershipNo":"...","phoneNo":"..."}. A null argument is written as JSON null.
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                membershipNo = membershipNo,
                phoneNo = phoneNo
            });

            // The path is appended directly to BaseUrl. BaseUrl must therefore not end with a
            // slash, or the URL gets a double slash.
            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/Account/ValidateCustomerForRegistration");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            // The response status is not inspected. A 4xx or 5xx reply still has its body read and
            // deserialized, so an error body that lacks the expected fields yields a model whose
            // properties are left at their defaults.
            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            // The model is returned as deserialized, with no Success check. Callers must inspect
            // its fields themselves.
            ValidateCustomerForRegistrationResponse result = JsonConvert.DeserializeObject<ValidateCustomerForRegistrationResponse>(json);
            return result;
        }

        /// <summary>
        /// Creates the app login for a customer id that the validation step returned. The password
        /// travels in plain form inside the JSON body, and its protection relies only on the
        /// transport of BaseUrl.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> RegisterMember(long customerId, string userName, string password)
        {
            // The long customerId becomes a JSON number, for example 1234 becomes
            // "customerId":1234. This differs from later calls, which send the stored id as a
            // string.
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = customerId,
                userName = userName,
                password = password
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/Account/RegisterMember");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Interactive login that shows alerts and navigates itself instead of returning a result.
        /// On success it pops the current page off the MainPage navigation stack, so it expects to
        /// be called from a page that was pushed onto that stack.
        /// </summary>
        public async System.Threading.Tasks.Task LoginAsync(string username, string password)
        {
            // Only the exact empty string is rejected here. A null username is not caught by this
            // check and goes on into the form content.
            if (username == "")
            {
                await Application.Current.MainPage.DisplayAlert("", "Username required", "OK");
                return;
            }

            if (password == "")
            {
                await Application.Current.MainPage.DisplayAlert("", "Password required", "OK");
                return;
            }


            // The token endpoint takes form fields rather than JSON. With grant_type=password, the
            // user "ann" with the password "a b" produces the body
            // username=ann&password=a+b&grant_type=password, because FormUrlEncodedContent encodes
            // spaces as plus signs.
            var content = new List<KeyValuePair<string, string>>();
            content.Add(new KeyValuePair<string, string>("username", username));
            content.Add(new KeyValuePair<string, string>("password", password));
            content.Add(new KeyValuePair<string, string>("grant_type", "password"));

            // This request sets no Authorization header. Any Bearer value already on the shared
            // client from an earlier call is still sent with it.
            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/Token");
            httpRequestMessage.Content = new FormUrlEncodedContent(content);

            // A non-success status is not treated specially. Wrong credentials are detected only
            // by the missing AccessToken in the parsed body.
            var loginResponse = await Client.SendAsync(httpRequestMessage);
            var json = await loginResponse.Content.ReadAsStringAsync();
            LoginResponseModel loginResult = JsonConvert.DeserializeObject<LoginResponseModel>(json);

            // Success is decided purely by whether the reply contains an access token. Every other
            // outcome, including an unexpected reply shape, goes to the "Invalid username or
            // password" alert.
            if (loginResult.AccessToken != null)
            {
                Preferences.Set("Username", username);
                // The password goes to SecureStorage, unlike the other values, which go to plain
                // Preferences. This awaited call can throw on platforms where secure storage is
                // unavailable, and the remaining values would then not be saved.
                await SecureStorage.SetAsync("Password", password);
                Preferences.Set("Token", loginResult.AccessToken);
                Preferences.Set("RefreshToken", loginResult.RefreshToken.ToString() ?? "");
                Preferences.Set("TokenExpire", loginResult.Expires);
                // The static login flag is set only after all the credentials are stored, so code
                // that reacts to it can read the stored token.
                App.IsLoggedIn = true;
                // PopAsync runs only on the success path. The failure path leaves the user on the
                // login page with an alert.
                await Application.Current.MainPage.Navigation.PopAsync();
            }
            else
                await Application.Current.MainPage.DisplayAlert("Error!", "Invalid username or password", "OK");
        }



        /// <summary>
        /// Silent login variant with no empty-field checks and no UI. It returns true when a token
        /// was issued and false otherwise. On failure it also wipes the stored credentials, so the
        /// next start-up finds no saved login.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> LoginDashboardAsync(string username, string password)
        {
            var content = new List<KeyValuePair<string, string>>();
            content.Add(new KeyValuePair<string, string>("username", username));
            content.Add(new KeyValuePair<string, string>("password", password));
            content.Add(new KeyValuePair<string, string>("grant_type", "password"));

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/Token");
            httpRequestMessage.Content = new FormUrlEncodedContent(content);

            // This uses the same form post and shared client as LoginAsync, so the stored username
            // and password can be replayed here without user input.
            var loginResponse = await Client.SendAsync(httpRequestMessage);
            var json = await loginResponse.Content.ReadAsStringAsync();
            LoginResponseModel loginResult = JsonConvert.DeserializeObject<LoginResponseModel>(json);

            // The success branch stores the same five values as LoginAsync and sets the same flag,
            // but returns true instead of navigating.
            if (loginResult.AccessToken != null)
            {
                Preferences.Set("Username", username);
                await SecureStorage.SetAsync("Password", password);
                Preferences.Set("Token", loginResult.AccessToken);
                Preferences.Set("RefreshToken", loginResult.RefreshToken.ToString() ?? "");
                Preferences.Set("TokenExpire", loginResult.Expires);
                App.IsLoggedIn = true;
                return true;
            }
            else
            {
                // On failure every stored credential key is removed, so any later call that reads
                // "Token" falls back to the empty string.
                Preferences.Remove("Username");
                Preferences.Remove("Password");
                // SecureStorage.Remove is synchronous and returns whether the key existed. The
                // result is ignored here.
                SecureStorage.Remove("Password");
                Preferences.Remove("Token");
                Preferences.Remove("RefreshToken");
                Preferences.Remove("TokenExpire");
                return false;

            }
        }

        /// <summary>
        /// Fetches dashboard data for the stored username. It also registers the device push token
        /// that the app kept under the "Fcmtocken" key in Application.Current.Properties.
        /// </summary>
        public async System.Threading.Tasks.Task<DashboardResponseModel> GetDashboardAsync()
        {
            string FCMToken = "";
            // When no push token has been stored under that exact key, deviceId is sent as an
            // empty string.
            if (Application.Current.Properties.Keys.Contains("Fcmtocken"))
            {
                FCMToken = Application.Current.Properties["Fcmtocken"].ToString();
            }
            // This is assigned on the shared client, not on this single request. The token
            // therefore stays on every later request, including the login and registration calls
            // that never set it. With no stored token, the header value is "Bearer" followed by an
            // empty parameter.
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            // password is always sent empty here. The endpoint is identified by username and
            // bearer token, and the stored password is never read.
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                username = Preferences.Get("Username", ""),
                deviceId = FCMToken,
                password = ""
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/Dashboard");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            DashboardResponseModel result = JsonConvert.DeserializeObject<DashboardResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Loads the personal training page data for the stored customer. The Cryo and Massage
        /// methods below use the same body and response model and differ only in endpoint.
        /// </summary>
        public async System.Threading.Tasks.Task<PersonalTrainingPageResponseModel> GetPersonalTrainingPageInitialAsync()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            // Preferences.Get with a string default returns a string, so the id is serialized as a
            // JSON string, as in "customerId":"-1" when nothing is stored. The server must accept
            // the string form.
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/PersonalTrainingPage");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            PersonalTrainingPageResponseModel result = JsonConvert.DeserializeObject<PersonalTrainingPageResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Identical to GetPersonalTrainingPageInitialAsync except for the path, and it parses into
        /// the same PersonalTrainingPageResponseModel.
        /// </summary>
        public async System.Threading.Tasks.Task<PersonalTrainingPageResponseModel> GetCryoPageInitialAsync()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/CryoPage");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            PersonalTrainingPageResponseModel result = JsonConvert.DeserializeObject<PersonalTrainingPageResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Same body and response model as the two methods above, posted to the massage page
        /// endpoint.
        /// </summary>
        public async System.Threading.Tasks.Task<PersonalTrainingPageResponseModel> GetMassagePageInitialAsync()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/MassagePage");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            PersonalTrainingPageResponseModel result = JsonConvert.DeserializeObject<PersonalTrainingPageResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Requests bookable slots for one trainer or class (conductedBy), one location and one
        /// date. The trainerId parameter is not sent.
        /// </summary>
        public async System.Threading.Tasks.Task<TrainingSlotResponseModel> GetAllPersonalSlotsFoDay(long conductionId, int locationId, DateTime bookingDate, long trainerId)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            // With Json.NET's default date handling, bookingDate is written as an ISO 8601 string
            // that carries its DateTimeKind. A Local date therefore includes the device's UTC
            // offset, which can move the day the server sees.
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                conductedBy = conductionId,
                locationId = locationId,
                bookingDate = bookingDate
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/GetSlots");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            TrainingSlotResponseModel result = JsonConvert.DeserializeObject<TrainingSlotResponseModel>(json);
            // A reply whose Success is not true becomes null instead of a model. Callers must
            // null-check before reading the slots, and they get no error message from the server.
            if (result.Success == true)
                return result;
            else
                return null;
        }

        /// <summary>
        /// Books a specific employee slot against a conduction id, using two JSON numbers. The
        /// customer is not in the body, so the server must identify them from the bearer token.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> SaveBooking(long employeeSlotId, long conductionId)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                employeeSlotId = employeeSlotId,
                conductionId = conductionId
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/CalendarEvent/SaveBooking");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Loads the group training page. Like the method below, it returns null when the server
        /// reports failure.
        /// </summary>
        public async System.Threading.Tasks.Task<PersonalTrainingPageResponseModel> GetGroupTrainingPageInitialAsync()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));

            // The POST carries no content at all, so the server receives an empty body. The bearer
            // token is the only thing that identifies the caller.
            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/GroupTraining");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            PersonalTrainingPageResponseModel result = JsonConvert.DeserializeObject<PersonalTrainingPageResponseModel>(json);
            // A reply whose Success is not true is turned into null.
            if (result.Success == true)
                return result;
            else
                return null;
        }

        /// <summary>
        /// Fetches one day's group slots. It uses a typed request model in which both ends of the
        /// slot window are the same bookingDate value, so the server must read the window as a
        /// whole day and not as an instant.
        /// </summary>
        public async System.Threading.Tasks.Task<TrainingSlotResponseModel> GetAllGroupSlotsForDay(DateTime bookingDate, long trainerId)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            // SlotId, AreaId and BalanceCapacity are sent as 0, and only the trainer id and date
            // carry real input. JSON property names here follow the request model's own
            // declarations.
            var serializedBookBody = JsonConvert.SerializeObject(new GetAllPersonalSlotForDayRequestModel
            {
                SlotId = 0,

                TrainerUserId = trainerId,

                AreaId = 0,
                BalanceCapacity = 0,

                SlotEndTime = bookingDate,

                SlotStartTime = bookingDate
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/slot/GetAllGroupSlotsForADay");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            TrainingSlotResponseModel result = JsonConvert.DeserializeObject<TrainingSlotResponseModel>(json);
            if (result.Success == true)
                return result;
            else
                return null;
        }

        /// <summary>
        /// Loads the group-exercise class page for the stored customer id, which is sent as a
        /// string. The model is returned without a Success check.
        /// </summary>
        public async System.Threading.Tasks.Task<GxClassPageResponseModel> GetGxClassPageInitialAsync()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/GxClassPage");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            GxClassPageResponseModel result = JsonConvert.DeserializeObject<GxClassPageResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Lists the class slots for a location and date. Here the customer id is a caller-supplied
        /// long and goes out as a JSON number, while most methods send the stored string instead.
        /// </summary>
        public async System.Threading.Tasks.Task<GxClassBookSlotListResponseModel> GetAllGxClassSlotsForDay(int locationId, DateTime bookingDate, long customerId)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                locationId = locationId,
                bookingDate = bookingDate,
                customerId = customerId
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/GetGxSlots");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            GxClassBookSlotListResponseModel result = JsonConvert.DeserializeObject<GxClassBookSlotListResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Books a group-exercise slot. It mixes a numeric slotBookingId with the stored customer
        /// id sent as a string, for example {"slotBookingId":42,"customerId":"-1"} when no id is
        /// stored.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> SaveGxBooking(long slotBookingId)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            // The customer id is read from Preferences at call time, so it reflects whatever was
            // stored last and not the id at login.
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                slotBookingId = slotBookingId,
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/CalendarEvent/SaveGxBooking");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Fetches the partner list with an empty POST body. The caller is identified only by the
        /// bearer token.
        /// </summary>
        public async System.Threading.Tasks.Task<PartnerPageResponseModel> GetPartnerList()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/GetPartnerList");


            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            PartnerPageResponseModel result = JsonConvert.DeserializeObject<PartnerPageResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Records a referral made by the given member. It uses the typed AddReferralRequestModel,
        /// whose declarations decide the JSON names, and not the camelCase anonymous objects used
        /// elsewhere.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> AddReferral(long memberId, string friendFullName, string friendMobileNo, string friendEmail)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            // The referrer is the memberId argument, not the stored CustomerId. A caller can
            // therefore submit a referral on behalf of any member id it holds.
            var serializedBookBody = JsonConvert.SerializeObject(new AddReferralRequestModel
            {
                RefferedByMemberId = memberId,
                FriendFullName = friendFullName,
                FriendMobileNo = friendMobileNo,
                FriendEmail = friendEmail
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/Member/AddReferral");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Lists the referrals belonging to the stored customer. The model is returned with no
        /// Success check.
        /// </summary>
        public async System.Threading.Tasks.Task<ReferralListResponseModel> GetAllReferral()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/Customer/GetAllReferral");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            ReferralListResponseModel result = JsonConvert.DeserializeObject<ReferralListResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Submits a feedback entry whose category, subject and text are free strings. The
        /// anonymous object's property order decides the JSON key order, which a JSON object does
        /// not depend on.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> AddFeedBack(string feedbackType, string subject, string message)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1"),
                feedbackType = feedbackType,
                message = message,
                subject = subject
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/App/AddFeedback");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;

        }

        /// <summary>
        /// First step of password reset: the server checks that the username and mobile number
        /// match. The stored token is still attached, and it is empty when the user is logged out.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> ForgotPasswrodValidateUsernameAndMobile(string username, string mobileNo)
        {
            // The shared client's Authorization header is overwritten here, even though this flow
            // normally runs before login.
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                username = username,
                mobileNo = mobileNo
            });
            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/Account/ValidateResetPassword");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Second step of password reset. It sends the new password for the username, with phoneNo
        /// always sent as an empty string.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> UpdatePasswrod(string username, string newPassword)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            // The new password is sent as-is inside the JSON body. No length or complexity check
            // happens in this method.
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                username = username,
                newPassword = newPassword,
                phoneNo = ""
            });
            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/Account/ResetPassword");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Cancels a class booking by conduction id, with free-text remarks. It posts the same body
        /// to the same endpoint as CancelPtBookingForMember, so the conduction id alone selects the
        /// booking.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> CancelGxClassBookingForMember(long conductionId, string remarks)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                conductionId = conductionId,
                remarks = remarks
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/CalendarEvent/CancelBooking");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Same request as CancelGxClassBookingForMember: same path, same two fields.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> CancelPtBookingForMember(long conductionId, string remarks)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                conductionId = conductionId,
                remarks = remarks
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/CalendarEvent/CancelBooking");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Gets the spot layout and free spots of a class slot for a member. It returns null unless
        /// the reply's Success is true.
        /// </summary>
        public async System.Threading.Tasks.Task<GetAvailableSpotWithLayoutResponseModel> GetAvailableSpotWithLayout(int SlotId, int MemberId)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new GetAvailableSpotWithLayoutRequestModel
            {
                SlotId = SlotId,
                MemberId = MemberId
            });

            // The path ends with a trailing slash. This method and AllocateSlotWithSpotToMember
            // are the only calls in the class that send one.
            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/GxClass/GetAvailableSpotWithLayout/");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            GetAvailableSpotWithLayoutResponseModel result = JsonConvert.DeserializeObject<GetAvailableSpotWithLayoutResponseModel>(json);
            // As in the other slot queries, a failed reply becomes null and the server's message
            // is dropped.
            if (result.Success==true)
            {
                return result;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Reserves a chosen spot in a slot for a member, with all three ids as JSON numbers. The
        /// SimpleResponseModel is returned unchecked, so the caller reads its outcome.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> AllocateSlotWithSpotToMember(long memberId, int slotId, int spotId)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new AllocateSlotWithSpotToMemberRequestModel
            {
                MemberId = memberId,
                SlotId = slotId,
                SpotId = spotId
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/GxClass/AllocateSlotWithSpotToMember/");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Posts a purchase built from the caller's values: member, item, trainer, quantity, unit
        /// price, item type string and payment card type number. The price is whatever the caller
        /// passes, and this method computes no totals.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> ProcessPayment(long memberId, long itemId, long trainerId, int quantity, double price, string itemType, int paymentType)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            // price is a double. For example, 19.99 is written as 19.99, but values that binary
            // floating point cannot hold exactly may serialize with extra digits.
            var serializedBookBody = JsonConvert.SerializeObject(new BuyItemUserModel
            {
                MemberId = memberId,
                ItemId = itemId,
                TrainerId = trainerId,
                Quantity = quantity,
                Price = price,
                ItemType = itemType,
                PaymentCardType = paymentType
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/Purchase/BuyItem");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Lists the locations used for trainer profile display, keyed by the stored customer id
        /// sent as a string.
        /// </summary>
        public async System.Threading.Tasks.Task<LocationResponseModel> GetAllLocationForTrainerProfileDisplay()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/GetAllLocationForTrainerProfileDisplay");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            LocationResponseModel result = JsonConvert.DeserializeObject<LocationResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Same body and response model as the method above, but it asks for the locations that can
        /// be booked for a visit.
        /// </summary>
        public async System.Threading.Tasks.Task<LocationResponseModel> GetAllLocationForVisitBooking()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/GetAllLocationForVisitBooking");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            LocationResponseModel result = JsonConvert.DeserializeObject<LocationResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Lists trainer profiles for a location and a trainer type string. The stored customer id
        /// is added as a string.
        /// </summary>
        public async System.Threading.Tasks.Task<TrainerProfileListResponseModel> GetAllTrainerProfile(int locationId, string trainerType)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                locationId = locationId,
                trainerType = trainerType,
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/GetAllTrainerListForProfileDisplay");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            TrainerProfileListResponseModel result = JsonConvert.DeserializeObject<TrainerProfileListResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Lists the check-in slots for a location and date, for the stored customer. Its date is
        /// subject to the same Json.NET DateTimeKind handling as the slot queries above.
        /// </summary>
        public async System.Threading.Tasks.Task<CheckinSlotResponseModel> GetAllCheckinSlotList(int locationId, DateTime bookingDate)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                locationId = locationId,
                bookingDate = bookingDate,
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/GetAllCheckinSlotList");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            CheckinSlotResponseModel result = JsonConvert.DeserializeObject<CheckinSlotResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Books a check-in slot and returns SimpleProcedureResponseModel rather than
        /// SimpleResponseModel. Its parameters are sent with their PascalCase names, as in
        /// "SlotBookingType" and "CheckinSlotId", beside camelCase locationId and customerId.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleProcedureResponseModel> BookCheckinSlot(string SlotBookingType, int locationId, long CheckinSlotId)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                locationId = locationId,
                SlotBookingType = SlotBookingType,
                CheckinSlotId = CheckinSlotId,
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/CheckinSlot/BookCheckin");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleProcedureResponseModel result = JsonConvert.DeserializeObject<SimpleProcedureResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Lists the check-in slots already booked by the stored customer. It is the only input
        /// this call needs apart from the token.
        /// </summary>
        public async System.Threading.Tasks.Task<CheckinSlotBookedResponseModel> GetAllBookedCheckinSlotByCustomerId()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/CheckinSlot/GetAllBookedCheckinSlotByCustomerId");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            CheckinSlotBookedResponseModel result = JsonConvert.DeserializeObject<CheckinSlotBookedResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Cancels a check-in booking by location and start time instead of by booking id. A null
        /// bookingStartdateTime is sent as JSON null.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleProcedureResponseModel> CancelCheckinBooking(long locationId, DateTime? bookingStartdateTime)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            // The location id is a long here, while BookCheckinSlot takes an int. Both are written
            // as plain JSON numbers.
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                locationId = locationId,
                bookingStartdateTime = bookingStartdateTime,
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/CheckinSlot/CancelCheckinBooking");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleProcedureResponseModel result = JsonConvert.DeserializeObject<SimpleProcedureResponseModel>(json);
            return result;
        }


        /// <summary>
        /// Saves the member's goals: monthly visit target and current and target weight. The
        /// decimals serialize as exact JSON numbers, so 72.5m is written as 72.5.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> UpdateGoalSetting(int TargetVisitPerMonth,decimal CurrentWeight, decimal TargetWeight)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            // The parameter names keep their PascalCase in the JSON, as in "TargetVisitPerMonth",
            // while customerId stays camelCase.
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1"),
                TargetVisitPerMonth = TargetVisitPerMonth,
                CurrentWeight = CurrentWeight,
                TargetWeight = TargetWeight
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/UpdateGoalSetting");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Reads back the goal values stored by UpdateGoalSetting for the stored customer.
        /// </summary>
        public async System.Threading.Tasks.Task<GoalSettingResponseModel> GetGoalSetting()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/GetGoalSetting");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            GoalSettingResponseModel result = JsonConvert.DeserializeObject<GoalSettingResponseModel>(json);
            return result;
        }

        /// <summary>
        /// Fetches the stored customer's notifications from the notification-communication
        /// endpoint.
        /// </summary>
        public async System.Threading.Tasks.Task<NotificationResponseModel> GetAllNotification()
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                customerId = Preferences.Get("CustomerId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/app/GetAllNotificationCommunicationByCustomerId");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            NotificationResponseModel result = JsonConvert.DeserializeObject<NotificationResponseModel>(json);
            return result;
        }
        /// <summary>
        /// Sends a friend referral built from separate name, country code, phone and email fields.
        /// It differs from AddReferral by reading the referrer and home club from Preferences
        /// instead of taking a member id.
        /// </summary>
        public async System.Threading.Tasks.Task<SimpleResponseModel> ReferAFriend(string firstName, string lastName, string countryCode, string mobileNo, string friendEmail)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Preferences.Get("Token", ""));
            // memberId is filled from the "CustomerId" preference, and homeClubId from
            // "HomeClubId". Each falls back to the string "-1" when it is missing, so an unset
            // home club reaches the server as "homeClubId":"-1".
            var serializedBookBody = JsonConvert.SerializeObject(new
            {
                memberId = Preferences.Get("CustomerId", "-1"),
                firstName = firstName,
                lastName = lastName,
                email = friendEmail,
                countryCode = countryCode,
                phoneNo = mobileNo,
                homeClubId = Preferences.Get("HomeClubId", "-1")
            });

            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, CommonUtility.BaseUrl + "/api/Customer/ReferAFriend");
            httpRequestMessage.Content = new StringContent(serializedBookBody, Encoding.UTF8, "application/json");

            var bookResponse = await Client.SendAsync(httpRequestMessage);
            var json = await bookResponse.Content.ReadAsStringAsync();
            SimpleResponseModel result = JsonConvert.DeserializeObject<SimpleResponseModel>(json);
            return result;
        }
    }
}
