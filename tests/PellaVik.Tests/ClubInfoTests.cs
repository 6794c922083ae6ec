/*
 * Drives the app through its club information screens, starting each test on its own Club and
 * logging in as the default member. Each test moves by menu, tab, tap, typing or picking, and
 * asserts on the screen text those calls return. The tests cover the trainer lists with search,
 * location and profile, notifications, partners, refer-a-friend and requests. They also check each
 * form's field checks and the server's replies. One test runs on a copy of seed.json without
 * partners, and another stops the server after login.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;

namespace PellaVik.Tests
{
    public class ClubInfoTests
    {
        [Fact]
        public void Trainers_show_by_club_and_type_narrow_by_name_and_open_a_profile()
        {
            // Disposing the Club stops both the app and the server, so the next test starts from
            // fresh seeded state.
            using (var club = new Club())
            {
                club.LogIn();
                string screen = club.Phone.Menu("Personal Training");
                // The location picker opens on club 3, PellaVik Marina, and lists that club's
                // personal trainers without Mia Holm.
                Assert.Contains("selected 3 PellaVik Marina", screen);
                Assert.Contains("Label: Jonas Berg", screen);
                Assert.Contains("Label: Sara Lind", screen);
                Assert.DoesNotContain("Mia Holm", screen);

                // The search ignores case here: "SAR" keeps Sara Lind and drops Jonas Berg.
                screen = club.Phone.Type("Search trainers", "SAR");
                Assert.Contains("Label: Sara Lind", screen);
                Assert.DoesNotContain("Jonas Berg", screen);
                Assert.Contains("Label: Jonas Berg", club.Phone.Type("SAR", ""));

                // Picking index 1 of the location picker switches club: Mia Holm is listed there
                // and Sara Lind is not.
                screen = club.Phone.Pick("pickerLocation", 1);
                Assert.Contains("Label: Mia Holm", screen);
                Assert.DoesNotContain("Sara Lind", screen);

                // Row 2 of that club's list is Mia Holm, and selecting it opens her profile page
                // with photo, name and description.
                screen = club.Phone.Select("cvTrainerList", 2);
                Assert.Equal("TrainerProfileDetailPage", club.Phone.Page.GetType().Name);
                Assert.Contains("CachedImage imgTrainerImage: https://images.pellavik.example/staff/mia-holm.jpg", screen);
                Assert.Contains("Label lblTrainerName: Mia Holm", screen);
                Assert.Contains("Label lblTrainerDescription: Pre- and post-natal fitness specialist", screen);

                // Group Exercise shows the trainer layout under its own heading, with a different
                // set of trainers.
                screen = club.Phone.Menu("Group Exercise");
                Assert.Contains("Label lblTrainerContainer: Group Exercise", screen);
                Assert.Contains("Label: Ahmed Karimi", screen);
                Assert.DoesNotContain("Sara Lind", screen);
            }
        }

        [Fact]
        public void Searching_trainers_after_their_load_failed_shows_no_trainers()
        {
            using (var club = new Club())
            {
                club.LogIn();
                // Stopping the server after login makes the trainer load fail, and the later
                // search must then filter an empty list instead of throwing.
                club.Server.StopAsync().GetAwaiter().GetResult();
                club.Phone.Menu("Personal Training");
                string screen = club.Phone.Type("Search trainers", "SAR");
                Assert.DoesNotContain("EXCEPTION", screen);
                Assert.Contains("CollectionView cvTrainerList: no items", screen);
            }
        }

        [Fact]
        public void Notifications_tab_shows_the_members_notifications_with_date_and_text()
        {
            using (var club = new Club())
            {
                club.LogIn();
                string screen = club.Phone.Tab("Notifications");
                // Notifications show their date as dd/MM/yyyy followed by the time. Expected dates
                // are built from today, to match notifications a day and thirty days back.
                Assert.Contains("Label: " + DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " 17:30", screen);
                Assert.Contains("Label: PellaVik Marina opens 08:00-20:00 on the public holiday.", screen);
                Assert.Contains("Label: " + DateTime.Today.AddDays(-30).ToString("dd/MM/yyyy") + " 09:15", screen);
            }
        }

        [Fact]
        public void Partners_tab_lists_partners_and_opens_an_offer()
        {
            using (var club = new Club())
            {
                club.LogIn();
                string screen = club.Phone.Tab("Partners");
                Assert.Contains("CachedImage: https://images.pellavik.example/partners/flexphysio.png", screen);
                Assert.Contains("Label: Free first assessment", screen);

                screen = club.Phone.Tap("cvPartnerList", 2);
                Assert.Equal("PartnerDetailPage", club.Phone.Page.GetType().Name);
                Assert.Contains("CachedImage imgOfferImage: https://images.pellavik.example/partners/flexphysio-offer.jpg", screen);
                Assert.Contains("first physiotherapy assessment free", screen);
            }
        }

        [Fact]
        public void Partners_tab_without_partners_shows_the_no_records_label()
        {
            // The partner list is emptied in a copy of seed.json from the test output folder. The
            // parse options accept comments and trailing commas, which System.Text.Json rejects by
            // default.
            var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")), null,
                new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            seed["Partners"] = new JsonArray();
            // The edited seed goes to a temp file, which the finally block deletes even when an
            // assertion fails.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, seed.ToJsonString());
            try
            {
                using (var club = new Club(path))
                {
                    club.LogIn();
                    Assert.Contains("Label lblNoRecordFound: no record found", club.Phone.Tab("Partners"));
                }
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void Referring_a_friend_checks_the_form_then_sends_and_lists_the_referral()
        {
            using (var club = new Club())
            {
                club.LogIn();
                var phone = club.Phone;
                phone.Menu("Refer A Friend");
                // Each Submit reports the first field still missing, in this order: first name,
                // last name, email or mobile, then email format.
                Assert.Contains("Friend's first name required", phone.Tap("Submit"));
                phone.Type("txtFirstName", "Omar");
                Assert.Contains("Friend's last name required", phone.Tap("Submit"));
                phone.Type("txtLastName", "Nasser");
                Assert.Contains("Friend's email or mobile required", phone.Tap("Submit"));
                phone.Type("txtEmail", "omar@");
                Assert.Contains("Friend's email not valid", phone.Tap("Submit"));
                phone.Type("txtEmail", "omar.nasser@mail.example");

                string screen = phone.Tap("Submit");
                Assert.Contains("Thank you! We will contact Omar about joining PellaVik Marina.", screen);
                // After a referral is sent the form is cleared, so the entries show their
                // placeholders in brackets.
                Assert.Contains("CustomEntry txtFirstName: [Friend's First Name]", screen);
                Assert.Contains("CustomEntry txtEmail: [Friend's Email]", screen);
                // The referral list gains row 1 with the friend's first name and today's date.
                Assert.Contains("#1\n    Label: Omar\n    Label: " + DateTime.Today.ToString("dd MMM yyyy"), screen);

                // A referral the server refuses shows its message and keeps the form.
                phone.Type("txtFirstName", "Rana");
                phone.Type("txtLastName", "Aziz");
                phone.Type("txtEmail", "rana.aziz@mail.example");
                screen = phone.Tap("Submit");
                // Every form check passes here, so this refusal text comes from the server.
                Assert.Contains("Rana Aziz has already been referred.", screen);
                Assert.Contains("CustomEntry txtFirstName: Rana", screen);
            }
        }

        [Fact]
        public void Request_needs_type_subject_and_message_then_is_sent()
        {
            using (var club = new Club())
            {
                club.LogIn();
                var phone = club.Phone;
                phone.Menu("Request");
                // With nothing filled in, the type picker is checked first, then the subject, then
                // the message.
                Assert.Contains("Please select type", phone.Tap("Submit"));
                // Index 3 of the type picker is the type that the reply below calls a complaint.
                phone.Pick("pickerFeedbackType", 3);
                Assert.Contains("Enter subject", phone.Tap("Submit"));
                phone.Type("txtSubject", "Cold showers");
                Assert.Contains("Enter message", phone.Tap("Submit"));
                phone.Type("txtMessage", "The showers were cold all week.");

                string screen = phone.Tap("Submit");
                Assert.Contains("Thank you, we have received your complaint.", screen);
                Assert.Contains("CustomEntry txtSubject: [Subject]", screen);
                Assert.Contains("CustomEditor txtMessage: [Message]", screen);
            }
        }
    }
}
