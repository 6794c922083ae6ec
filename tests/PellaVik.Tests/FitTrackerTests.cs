/*
 * Checks the Fit Tracker tiles: booking and cancelling club visits, goal settings, and tiles that
 * just open a page or an alert. Each test starts its own Club and logs in. Open also switches to
 * the Fit Tracker tab before tapping a tile, while other tests tap the tile straight from the
 * dashboard. Alerts appear in the returned screen text together with the answer the phone gave,
 * and the tests match that text.
 */
using System;
using Xunit;

namespace PellaVik.Tests
{
    public class FitTrackerTests
    {
        /// <summary>
        /// Taken once from the local date, when the class is first used.
        /// </summary>
        static readonly DateTime Tomorrow = DateTime.Today.AddDays(1);

        // Logs in and opens the Fit Tracker tile named tile.
        static string Open(Club club, string tile)
        {
            club.LogIn();
            club.Phone.Tab("Fit Tracker");
            return club.Phone.Tap(tile);
        }

        [Fact]
        public void Booking_a_visit_asks_with_the_slots_message_and_the_slot_shows_booked()
        {
            using (var club = new Club())
            {
                string screen = Open(club, "Book A Visit");
                Assert.Contains("pickerLocation: selected 3 PellaVik Marina", screen);
                // The slot date picker opens on today, at club 3.
                Assert.Contains($"dpSlotDate: {DateTime.Today:yyyy-MM-dd}", screen);

                club.Phone.Date("dpSlotDate", Tomorrow);
                screen = club.Phone.Tap("btnGetBookVisitSlots");
                // Tomorrow's first slot, 06:00, has all four places free, while the 10:00 slot is
                // already the member's.
                Assert.Contains("#1\n    Label: 06:00 AM - 07:00 AM\n    Label: 4 of 4 places left", screen);
                Assert.Contains("10:00 AM - 11:00 AM\n    Label: Booked by you", screen);

                // Booking row 1, the 06:00 slot, raises a confirmation answered Yes and a notice
                // answered Ok. The list then shows that slot as booked.
                screen = club.Phone.Tap("Book", 1);
                Assert.Contains("ALERT:  | Book a visit to PellaVik Marina on ", screen);
                Assert.Contains("06:00 AM? [answered Yes]", screen);
                Assert.Contains("06:00 AM is booked. [answered Ok]", screen);
                Assert.Contains("06:00 AM - 07:00 AM\n    Label: Booked by you", screen);
            }
        }

        [Fact]
        public void A_past_date_is_refused_by_the_picker_and_a_booked_slot_by_the_server()
        {
            using (var club = new Club())
            {
                club.LogIn();
                club.Phone.Tap("Book A Visit");
                // A date before today is not taken: the picker stays on today.
                string screen = club.Phone.Date("dpSlotDate", DateTime.Today.AddDays(-1));
                Assert.Contains($"dpSlotDate: {DateTime.Today:yyyy-MM-dd}", screen);

                club.Phone.Date("dpSlotDate", Tomorrow);
                club.Phone.Tap("btnGetBookVisitSlots");
                // Slots run hourly from 06:00, so row 5 is the 10:00 slot the member already
                // holds, and the server's refusal shows in the alert.
                screen = club.Phone.Tap("Book", 5);
                Assert.Contains("ALERT:  | You have already booked a visit to PellaVik Marina on ", screen);
            }
        }

        [Fact]
        public void Cancelling_a_visit_takes_it_off_my_visits_and_frees_its_slot()
        {
            using (var club = new Club())
            {
                club.LogIn();
                club.Phone.Tap("Book A Visit");
                // My visits lists the 10:00 visit tomorrow at PellaVik Marina.
                string screen = club.Phone.Tap("btnMyVisitSubmit");
                Assert.Contains($"Label: {Tomorrow:dd/MMM/yyy} 10:00 AM\n    Label: PellaVik Marina", screen);

                screen = club.Phone.Tap("btnCancelBooking", 1);
                Assert.Contains("ALERT:  | Are you sure you want to cancel [answered Yes]", screen);
                Assert.Contains("10:00 AM is cancelled. [answered Ok]", screen);
                // After the confirm and notice alerts the list is empty, because that visit was
                // the member's only one.
                Assert.Contains("cvMyVisitList: no items", screen);

                // Back returns to the booking page, where fetching tomorrow's slots again shows
                // 10:00 with four places free.
                club.Phone.Back();
                club.Phone.Date("dpSlotDate", Tomorrow);
                screen = club.Phone.Tap("btnGetBookVisitSlots");
                Assert.Contains("10:00 AM - 11:00 AM\n    Label: 4 of 4 places left", screen);
            }
        }

        [Fact]
        public void Goal_settings_load_take_back_a_letter_and_store_the_new_targets()
        {
            using (var club = new Club())
            {
                string screen = Open(club, "Goal Settings");
                Assert.Contains("txtTargetVisit: 12", screen);
                Assert.Contains("txtCurrentWeight: 82", screen);
                Assert.Contains("txtTargetWeight: 76", screen);

                // Typing "12a" leaves 12 in the field; the trailing newline shows that no letter
                // was kept.
                Assert.Contains("txtTargetVisit: 12\n", club.Phone.Type("txtTargetVisit", "12a"));
                club.Phone.Type("txtTargetVisit", "20");
                club.Phone.Type("txtCurrentWeight", "79");
                club.Phone.Type("txtTargetWeight", "72");
                Assert.Contains("ALERT:  | Your goals have been saved.", club.Phone.Tap("btnSubmit"));

                // Reopening the page loads the goals again, so the new values must have been kept.
                club.Phone.Back();
                screen = club.Phone.Tap("Goal Settings");
                Assert.Contains("txtTargetVisit: 20", screen);
                Assert.Contains("txtCurrentWeight: 79", screen);
                Assert.Contains("txtTargetWeight: 72", screen);
            }
        }

        [Fact]
        public void Goals_the_server_refuses_show_its_message_and_are_not_stored()
        {
            using (var club = new Club())
            {
                Open(club, "Goal Settings");
                club.Phone.Type("txtTargetVisit", "40");
                // 40 visits a month is outside the 1 to 31 range, and the server's message is
                // shown as it is.
                Assert.Contains("ALERT:  | The target visits per month must be between 1 and 31.", club.Phone.Tap("btnSubmit"));

                club.Phone.Back();
                Assert.Contains("txtTargetVisit: 12", club.Phone.Tap("Goal Settings"));
            }
        }

        [Fact]
        public void My_Zone_without_the_app_asks_to_install_it()
        {
            using (var club = new Club())
            {
                // The phone has no Myzone app, so this tile ends in an install prompt.
                Assert.Contains("ALERT:  | Please install Myzone App", Open(club, "My Zone"));
            }
        }

        [Fact]
        public void The_Group_Training_and_Inbody_tiles_open_their_pages()
        {
            using (var club = new Club())
            {
                Open(club, "Group Training");
                Assert.Equal("GroupTrainingPage", club.Phone.Page.GetType().Name);

                club.Phone.Back();
                club.Phone.Tap("Inbody");
                Assert.Equal("InbodyPage", club.Phone.Page.GetType().Name);
            }
        }
    }
}
