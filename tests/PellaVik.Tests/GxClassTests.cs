/*
 * Checks group exercise booking: the member's upcoming and previous classes, booking through a
 * 30-day calendar and a class detail page, the server's refusals, and cancelling. Each test logs
 * in on its own Club and goes from the classes page to the calendar, a day, a class row and the
 * book button. The tests assert on the screen text each of those calls returns. Row numbers follow
 * club 3's timetable for tomorrow.
 */
using System;
using PellaVik.Device;
using Xunit;

namespace PellaVik.Tests
{
    // Seed: member1 has Morning Yoga (07:00) tomorrow and HIIT Blast (12:00) two days ago; Boxing
    // Basics (19:00) tomorrow is full. Club 3 runs Yoga, HIIT and Boxing daily, Spin Mon/Wed/Fri.
    public class GxClassTests
    {
        /// <summary>
        /// Tomorrow's date as the class lists print it, weekday first.
        /// </summary>
        static readonly string Tomorrow = DateTime.Today.AddDays(1).ToString("ddd dd MMM yyyy");

        [Fact]
        public void Classes_page_lists_upcoming_and_previous_bookings_by_tab()
        {
            using (var club = new Club())
            {
                club.LogIn();
                club.Phone.Tab("Fit Tracker");
                // Book A Class opens on the upcoming tab, whose rows carry a Cancel button.
                string upcoming = club.Phone.Tap("Book A Class");
                Assert.Contains($"Label: {Tomorrow} 07:00 AM", upcoming);
                Assert.Contains("Label: Morning Yoga\n    Label: Elin Dahl\n    Button: Cancel", upcoming);
                Assert.DoesNotContain("HIIT Blast", upcoming);

                // The Previous tab swaps in past bookings, which have no Cancel buttons.
                string previous = club.Phone.Tap("Previous");
                Assert.Contains(DateTime.Today.AddDays(-2).ToString("ddd dd MMM yyyy") + " 12:00 PM", previous);
                Assert.Contains("Label: HIIT Blast\n    Label: Ahmed Karimi", previous);
                Assert.DoesNotContain("Morning Yoga", previous);
                Assert.DoesNotContain("Button: Cancel", previous);
            }
        }

        [Fact]
        public void Booking_a_class_shows_it_as_upcoming()
        {
            using (var club = new Club())
            {
                club.LogIn();
                club.Phone.Tap("Book A Class");
                string today = club.Phone.Tap("btnBookSession");
                // The calendar offers 30 days and starts with today selected.
                Assert.Contains("CollectionView CalendarViewList: 30 items", today);
                Assert.Contains("Label lblSelectedDate: " + DateTime.Today.ToString("dd MMM yyyy"), today);

                // Item 2 is tomorrow; the day lists club 3's classes in time order and leaves out
                // other clubs' classes.
                string day = club.Phone.Select("CalendarViewList", 2);
                Assert.Contains($"Label: {Tomorrow} 12:00 PM", day);
                Assert.DoesNotContain("Pilates Core", day);  // club 1's class

                // Row 2 tomorrow is HIIT Blast at 12:00, which comes after Morning Yoga at 07:00.
                string details = club.Phone.Tap("Select", 2);
                Assert.Contains("CachedImage imgGxClassImage: https://images.pellavik.example/classes/hiit.jpg", details);
                Assert.Contains("Label lblGxClassDescription: HIIT Blast", details);
                Assert.Contains("Label lblGxClassTrainerName: By Ahmed Karimi", details);
                Assert.Contains("Label lblGxClassShortDescription: 45 minutes of intervals", details);

                string booked = club.Phone.Tap("btnBookGxSession");
                Assert.Contains("Book HIIT Blast", booked);
                // The confirmation shows the class's free places and is answered Yes; a
                // confirmation page follows.
                Assert.Contains("15 of 15 places left. [answered Yes]", booked);
                Assert.Contains("GxClassBookingConfirmationDialogPage", booked);

                // View Booking returns to the classes page, where the new class is listed as
                // upcoming.
                string classes = club.Phone.Tap("btnViewBooking");
                Assert.Contains("GxClassPage", classes);
                Assert.Contains($"Label: {Tomorrow} 12:00 PM\n    Image: https://images.pellavik.example/classes/hiit.jpg\n    Label: HIIT Blast", classes);
            }
        }

        [Fact]
        public void A_full_or_already_booked_class_shows_the_servers_refusal()
        {
            using (var club = new Club())
            {
                club.LogIn();
                club.Phone.Tap("Book A Class");
                club.Phone.Tap("btnBookSession");
                club.Phone.Select("CalendarViewList", 2);
                // Row 1 is Morning Yoga, which the member already holds, so the server refuses it.
                club.Phone.Tap("Select", 1);
                Assert.Contains("You have already booked Morning Yoga on", club.Phone.Tap("btnBookGxSession"));

                string back = club.Phone.Back();
                Assert.Contains("CollectionView CalendarViewList: 30 items", back);
                // Spin sits between HIIT and Boxing on its days, so Boxing is row 4 when tomorrow
                // is Monday, Wednesday or Friday and row 3 otherwise. For example, a Wednesday
                // lists Yoga, HIIT, Spin, Boxing.
                var spinToday = DateTime.Today.AddDays(1).DayOfWeek is DayOfWeek.Monday or DayOfWeek.Wednesday or DayOfWeek.Friday;
                club.Phone.Tap("Select", spinToday ? 4 : 3);
                Assert.Contains("Sorry, Boxing Basics on", club.Phone.Tap("btnBookGxSession"));
            }
        }

        [Fact]
        public void Cancelling_a_booking_removes_the_row_and_frees_the_place()
        {
            using (var club = new Club())
            {
                club.LogIn();
                club.Phone.Tap("Book A Class");
                string cancelled = club.Phone.Tap("Cancel", 1);
                // Row 1 is the only upcoming booking, so cancelling it leaves the no-records
                // label.
                Assert.Contains($"Are you sure want to cancel booking at  \n{DateTime.Today.AddDays(1):dd MMM yyyy} 07:00 AM for Morning Yoga [answered Yes]", cancelled);
                Assert.Contains("Your place in Morning Yoga on", cancelled);
                Assert.Contains("Label lblNoRecordFound2: No records found", cancelled);
                // The returned text holds several page dumps, so searching from the last "---
                // GxClassPage" header checks only the page as it now stands.
                Assert.DoesNotContain("Morning Yoga\n", cancelled.Substring(cancelled.LastIndexOf("--- GxClassPage")));

                club.Phone.Tap("btnBookSession");
                club.Phone.Select("CalendarViewList", 2);
                club.Phone.Tap("Select", 1);
                // Answering No leaves the class unbooked, but the confirmation text still shows
                // all 20 places free again.
                club.Phone.Answer(false);
                Assert.Contains("20 of 20 places left.", club.Phone.Tap("btnBookGxSession"));
            }
        }
    }
}
