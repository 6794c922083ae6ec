/*
 * Checks the session pages for personal training, cryo, massage and group training. It covers
 * their remaining, upcoming and previous lists, booking a remaining session, cancelling, and a
 * slot that another member takes first. Items, Remaining and Booked build the exact text a list
 * renders, so one Contains check pins down the count, order and content of its rows. Session times
 * come from At, counted in days from today. The last test books as a second member straight over
 * HTTP, between the phone's steps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace PellaVik.Tests
{
    public class SessionTests
    {
        // A seeded session time: `day` days from today at `hour`:00, as the lists and the server show it.
        static string At(int day, int hour) => string.Format("{0:ddd dd MMM yyyy hh:mm tt}", DateTime.Today.AddDays(day).AddHours(hour));

        /// <summary>
        /// Pass a named list with a leading space: Items(" PtUpcomingList", 1) gives
        /// "CollectionView PtUpcomingList: 1 item", and an empty name gives "CollectionView: n
        /// items".
        /// </summary>
        static string Items(string list, int n) => $"CollectionView{list}: {n} item" + (n == 1 ? "" : "s");

        /// <summary>
        /// Each trainer becomes a numbered row with a name label and a book button; for example,
        /// two trainers give rows #1 and #2 after "2 items".
        /// </summary>
        static string Remaining(string list, params string[] trainers) =>
            Items(list, trainers.Length) + string.Concat(trainers.Select((t, i) => $"\n  #{i + 1}\n    Label: {t}\n    Button btnBookPT: Book"));

        /// <summary>
        /// Rows show the session time and the trainer; cancel adds the Cancel button that upcoming
        /// rows have and previous rows lack.
        /// </summary>
        static string Booked(string list, bool cancel, params (int day, int hour, string trainer)[] rows) =>
            Items(list, rows.Length) + string.Concat(rows.Select((r, i) =>
                $"\n  #{i + 1}\n    Label: {At(r.day, r.hour)}\n    Label: {r.trainer}" + (cancel ? "\n    Button btnBookingCancel: Cancel" : "")));

        // Logs in, opens a code-built page (unnamed lists) from its tile and checks its remaining, upcoming and previous lists.
        static void OpensWithItsSessions(string tile, string trainer, int remaining, (int, int, string) upcoming, (int, int, string) previous)
        {
            using (var club = new Club())
            {
                club.LogIn();
                club.Phone.Tab("Fit Tracker");
                string screen = club.Phone.Tap(tile);
                // The remaining rows all name the same trainer, repeated once for each session
                // left.
                Assert.Contains(Remaining("", Enumerable.Repeat(trainer, remaining).ToArray()), screen);
                Assert.Contains(Booked("", true, upcoming), screen);

                screen = club.Phone.Tap("Previous");
                Assert.Contains(Booked("", false, previous), screen);
                // The Previous tab hides the upcoming time, and the Upcoming tab brings it back.
                Assert.DoesNotContain(At(upcoming.Item1, upcoming.Item2), screen);
                Assert.Contains(At(upcoming.Item1, upcoming.Item2), club.Phone.Tap("Upcoming"));
            }
        }

        [Fact]
        public void Personal_training_opens_from_its_dashboard_tile_with_its_sessions()
        {
            using (var club = new Club())
            {
                club.LogIn();
                string screen = club.Phone.Tap("Personal Training");
                // Personal training has two sessions left with Sara Lind and one with Jonas Berg.
                Assert.Contains(Remaining(" cvPtRemaining", "Sara Lind", "Sara Lind", "Jonas Berg"), screen);
                Assert.Contains(Booked(" PtUpcomingList", true, (2, 10, "Sara Lind")), screen);

                screen = club.Phone.Tap("Previous");
                // Previous rows run newest first: three days ago, then ten days ago.
                Assert.Contains(Booked(" PtPreviousList", false, (-3, 9, "Sara Lind"), (-10, 17, "Jonas Berg")), screen);
                Assert.DoesNotContain("PtUpcomingList", screen);
                Assert.Contains(Booked(" PtUpcomingList", true, (2, 10, "Sara Lind")), club.Phone.Tap("Upcoming"));
            }
        }

        [Fact]
        public void Cryo_opens_from_its_fit_tracker_tile_with_its_sessions() =>
            OpensWithItsSessions("Cryo Session", "Hana Sato", 2, (1, 11, "Hana Sato"), (-5, 12, "Hana Sato"));

        [Fact]
        public void Massage_opens_from_its_fit_tracker_tile_with_its_sessions() =>
            OpensWithItsSessions("Massage Session", "Petra Nilsson", 1, (3, 15, "Petra Nilsson"), (-7, 14, "Petra Nilsson"));

        [Fact]
        public void Group_training_opens_from_its_fit_tracker_tile_with_its_sessions() =>
            OpensWithItsSessions("Group Training", "Sara Lind", 2, (4, 18, "Sara Lind"), (-2, 18, "Sara Lind"));

        [Fact]
        public void Booking_a_remaining_session_makes_it_upcoming()
        {
            using (var club = new Club())
            {
                club.LogIn();
                club.Phone.Tap("Personal Training");
                // Row 3 is Jonas Berg's session, and booking it opens the 30-day calendar on
                // today.
                string screen = club.Phone.Tap("btnBookPT", 3);
                // Today's slots are the hours 08 to 19 that are still ahead; at 14:30, for
                // example, that leaves 15 to 19, five slots. The singular "item" prefix also
                // matches "items".
                var today = Enumerable.Range(8, 12).Where(h => DateTime.Today.AddHours(h) > DateTime.Now).ToList();
                Assert.Contains("CalendarViewList: 30 items", screen);
                Assert.Contains("lblSelectedDate: " + DateTime.Today.ToString("dd MMM yyyy", CultureInfo.InvariantCulture), screen);
                Assert.Contains(today.Count == 0 ? "SlotList: no items" : $"SlotList: {today.Count} item", screen);

                // Tomorrow: Jonas Berg from 08:00 to 19:00, less 11:00 when the member has cryo.
                screen = club.Phone.Select("CalendarViewList", 2);
                Assert.Contains("lblSelectedDate: " + DateTime.Today.AddDays(1).ToString("dd MMM yyyy", CultureInfo.InvariantCulture), screen);
                Assert.Contains("SlotList: 11 items\n  #1\n    Label: 08:00 AM\n    Button: Book", screen);
                Assert.DoesNotContain("11:00 AM", screen);

                // Booking row 1, 08:00 tomorrow, is confirmed with Yes and then offers View
                // Bookings.
                screen = club.Phone.Tap("Book", 1);
                Assert.Contains($"Book your personal training session with Jonas Berg on {At(1, 8)}? [answered Yes]", screen);
                Assert.Contains("Button btnViewBooking: View Bookings", screen);

                screen = club.Phone.Tap("btnViewBooking");
                Assert.Equal("PersonalTrainingPage", club.Phone.Page.GetType().Name);
                // The lblUpcoming text that follows shows the remaining list ends after the two
                // Sara Lind rows.
                Assert.Contains(Remaining(" cvPtRemaining", "Sara Lind", "Sara Lind") + "\nLabel lblUpcoming", screen);
                // The new session sorts before the one two days out.
                Assert.Contains(Booked(" PtUpcomingList", true, (1, 8, "Jonas Berg"), (2, 10, "Sara Lind")), screen);
            }
        }

        [Fact]
        public void Cancelling_an_upcoming_massage_puts_it_back_among_the_remaining()
        {
            using (var club = new Club())
            {
                club.LogIn();
                club.Phone.Tab("Fit Tracker");
                club.Phone.Tap("Massage Session");
                string screen = club.Phone.Tap("btnBookingCancel", 1);
                Assert.Contains("Are you sure want to cancel booking  \n with Petra Nilsson. [answered Yes]", screen);
                Assert.Contains($"Your massage with Petra Nilsson on {At(3, 15)} is cancelled. [answered Ok]", screen);
                // Cancelling returns the massage to the remaining list, so one row becomes two,
                // and leaves no upcoming rows.
                Assert.Contains(Remaining("", "Petra Nilsson", "Petra Nilsson"), screen);
                Assert.Contains("Label: No records found\nCollectionView: no items", screen);
            }
        }

        [Fact]
        public async Task A_slot_taken_meanwhile_shows_the_servers_message()
        {
            using (var club = new Club())
            {
                club.LogIn();
                club.Phone.Tap("Personal Training");
                club.Phone.Tap("btnBookPT", 1);
                // Calendar item 3 is the day after tomorrow, the same date member2 books below.
                club.Phone.Select("CalendarViewList", 3);

                // Meanwhile member2 books Sara Lind's first slot that day.
                using (var http = new HttpClient { BaseAddress = new Uri(club.BaseUrl) })
                {
                    // Posts the body and returns the root of the parsed JSON response.
                    async Task<JsonElement> Post(string path, HttpContent body) =>
                        JsonDocument.Parse(await (await http.PostAsync(path, body)).Content.ReadAsStringAsync()).RootElement;
                    HttpContent Json(object body) => new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
                    // A password-grant form posted to /Token returns member2's bearer token.
                    var login = new Dictionary<string, string> { ["username"] = "member2", ["password"] = "Password2", ["grant_type"] = "password" };
                    var token = (await Post("/Token", new FormUrlEncodedContent(login))).GetProperty("access_token").GetString();
                    http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    // The ConductionId of member2's first remaining session is the one whose slots
                    // are fetched at club 3.
                    var session = (await Post("/api/app/PersonalTrainingPage", Json(new { }))).GetProperty("Result").GetProperty("RemainingSessions")[0].GetProperty("ConductionId").GetInt32();
                    var slots = await Post("/api/app/GetSlots", Json(new { conductedBy = session, locationId = 3, bookingDate = DateTime.Today.AddDays(2).ToString("yyyy-MM-dd") }));
                    var slot = slots.GetProperty("Result").GetProperty("SlotList")[0].GetProperty("EmployeeSlotId").GetInt64();
                    // Once this booking succeeds, the phone still shows the list it loaded
                    // earlier, which now offers a slot that is taken.
                    Assert.True((await Post("/api/CalendarEvent/SaveBooking", Json(new { employeeSlotId = slot, conductionId = session }))).GetProperty("Success").GetBoolean());
                }

                string screen = club.Phone.Tap("Book", 1);
                // The server's refusal names the 08:00 slot, and the app stays on the booking
                // page.
                Assert.Contains($"Sorry, {At(2, 8)} with Sara Lind has just been taken. Please choose another time. [answered Ok]", screen);
                Assert.Equal("PersonalTrainingBookSessionPage", club.Phone.Page.GetType().Name);
            }
        }
    }
}
