// Stands in for the club's REST server (a stand-in, not the real server): dashboard, locations,
// trainers, visit (check-in) bookings, goals, notifications, partners, referrals and feedback.
using System.Net.Mail;

namespace PellaVik.ClubStandIn;

static class ClubEndpoints
{
    public static void Map(WebApplication app, ClubState state)
    {
        Routes.Post(app, state, "/api/app/Dashboard", true, Dashboard);
        Routes.Post(app, state, "/api/app/GetAllLocationForVisitBooking", true, Locations);
        Routes.Post(app, state, "/api/app/GetAllLocationForTrainerProfileDisplay", true, Locations);
        Routes.Post(app, state, "/api/app/GetAllTrainerListForProfileDisplay", true, Trainers);
        Routes.Post(app, state, "/api/app/GetAllCheckinSlotList", true, CheckinSlots);
        Routes.Post(app, state, "/api/CheckinSlot/BookCheckin", true, BookCheckin);
        Routes.Post(app, state, "/api/CheckinSlot/GetAllBookedCheckinSlotByCustomerId", true, BookedCheckins);
        Routes.Post(app, state, "/api/CheckinSlot/CancelCheckinBooking", true, CancelCheckin);
        Routes.Post(app, state, "/api/app/GetGoalSetting", true, GetGoal);
        Routes.Post(app, state, "/api/app/UpdateGoalSetting", true, UpdateGoal);
        Routes.Post(app, state, "/api/app/GetAllNotificationCommunicationByCustomerId", true, Notifications);
        Routes.Post(app, state, "/api/app/GetPartnerList", true, Partners);
        Routes.Post(app, state, "/api/Customer/ReferAFriend", true, ReferAFriend);
        Routes.Post(app, state, "/api/Customer/GetAllReferral", true, Referrals);
        Routes.Post(app, state, "/api/App/AddFeedback", true, AddFeedback);
    }

    // ---- dashboard ----

    static IResult Dashboard(Call c)
    {
        var me = c.Me;
        var userName = c.Body.Str("username");
        if (userName != "" && !string.Equals(userName, me.UserName, StringComparison.OrdinalIgnoreCase))
            return Reply.Fail($"The user name {userName} does not belong to the signed-in member.");
        if (c.Body.Str("deviceId") != "") me.DeviceId = c.Body.Str("deviceId");

        var home = c.State.LocationById(me.HomeClubId);
        var host = me.HostId is int h ? c.State.EmployeeById(h) : null;
        return Reply.Ok(new
        {
            Success = true,
            Message = "",
            CustomerDetail = new
            {
                CustomerId = me.CustomerId,
                FirstName = me.FirstName,
                LastName = me.LastName,
                Gender = me.Gender,
                Email = me.Email,
                CountryCode = me.CountryCode,
                Mobile = me.Mobile,
                DateOfBirth = me.DateOfBirth,
                LocationId = me.HomeClubId,
                LocationName = home?.LocationName,
                HostId = me.HostId,
                HostName = host?.Name,
                IsMember = true,
                IsLead = false,
                MembershipNo = me.MembershipNo,
                MemberCurrentStatus = me.EndDay >= 0 ? "Active" : "Expired",
                ProfileImagePath = me.ProfileImagePath,
                StartDate = c.State.Today.AddDays(me.StartDay),
                EndDate = c.State.Today.AddDays(me.EndDay),
                JoinDate = c.State.Today.AddDays(me.StartDay),
                PlanDescription = me.PlanDescription,
                HomeClubId = me.HomeClubId,
                HomeClubName = home?.LocationName,
                Barcode = me.MembershipNo,
            },
            EmployeeProfile = host == null ? null : new
            {
                EmployeeProfileId = host.EmployeeProfileId,
                FirstName = host.FirstName,
                LastName = host.LastName,
                NickName = host.FirstName,
                CommunicationEmail = host.CommunicationEmail,
                CountryCode = host.CountryCode,
                MobileNo = host.MobileNo,
                Designation = host.Designation,
                EmployeeImage = host.EmployeeImage,
                IsActive = true,
                EmployeeTypeName = host.Designation,
            },
            SliderImages = c.State.SliderImages.Select(s => new
            {
                s.SliderId, s.SliderName, SliderType = "Image", s.SliderDetailId, s.SliderImagePath, s.SliderImageCaption1,
                SliderActionLink = (string?)null,
            }).ToList(),
            Translations = c.State.Translations,
        });
    }

    // ---- locations and trainers ----

    static IResult Locations(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        return Reply.Ok(new
        {
            LocationList = c.State.Locations.Where(l => l.IsActive)
                .Select(l => new { l.LocationId, l.LocationName, l.IsActive }).ToList(),
        });
    }

    static IResult Trainers(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        var location = c.Body.Long("locationId") is long l ? c.State.LocationById(l) : null;
        if (location == null) return Reply.Fail("This location was not found.");
        var type = c.Body.Str("trainerType").ToUpperInvariant();
        if (type is not ("PT" or "GX")) return Reply.Fail("The trainer type must be PT or GX.");
        return Reply.Ok(new
        {
            EmployeeList = c.State.Employees
                .Where(e => e.Type == type && e.Locations.Contains(location.LocationId))
                .OrderBy(e => e.FirstName)
                .Select(e => new
                {
                    e.EmployeeProfileId, e.FirstName, e.LastName, DisplayEmployeeName = e.Name,
                    e.EmployeeImage, e.ProfileDescription, IsActive = true,
                }).ToList(),
        });
    }

    // ---- visits (check-in slots) ----

    static IEnumerable<DateTime> VisitHours(Location l, DateTime day)
    {
        for (var h = l.OpenHour; h < l.CloseHour; h++) yield return day.Date.AddHours(h);
    }

    static IResult CheckinSlots(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        var location = c.Body.Long("locationId") is long l ? c.State.LocationById(l) : null;
        if (location == null) return Reply.Fail("This location was not found.");
        if (c.Body.Date("bookingDate") is not DateTime day) return Reply.Fail("Please choose a date.");

        var slots = VisitHours(location, day).Where(t => t > c.Now).Select(t =>
        {
            var here = c.State.VisitBookings.Where(v => v.LocationId == location.LocationId && v.Start == t).ToList();
            var left = location.WebCapacity - here.Count;
            var mine = here.Any(v => v.CustomerId == c.Me.CustomerId);
            return new
            {
                CheckinSlotId = ClubState.CheckinSlotId(location.LocationId, t),
                SlotDescription = $"{Reply.Time(t)} - {Reply.Time(t.AddHours(1))}",
                Booked = here.Count,
                CheckinCapacityWeb = location.WebCapacity,
                AvailabilityStatus = mine ? "Booked by you" : left <= 0 ? "Full" : $"{left} of {location.WebCapacity} places left",
                BookingConfirmationMessage = $"Book a visit to {location.LocationName} on {Reply.When(t)}?",
            };
        }).ToList();
        return Reply.Ok(slots, slots.Count == 0 ? $"No visit slots left at {location.LocationName} on {Reply.Day(day)}." : "");
    }

    static IResult BookCheckin(Call c)
    {
        if (c.OtherMemberMessage() is string refused) return Reply.Procedure(false, refused);
        if (c.Body.Long("CheckinSlotId") is not long id || !ClubState.DecodeCheckinSlot(id, out var locationId, out var start))
            return Reply.Procedure(false, "This visit slot was not found.");
        var location = c.State.LocationById(locationId);
        if (location == null || !VisitHours(location, start).Contains(start)) return Reply.Procedure(false, "This visit slot was not found.");
        if (c.Body.Long("locationId") is long given && given != locationId)
            return Reply.Procedure(false, $"This visit slot is at {location.LocationName}, not at the chosen location.");
        if (start <= c.Now) return Reply.Procedure(false, $"The {Reply.When(start)} slot has already started.");
        var here = c.State.VisitBookings.Where(v => v.LocationId == locationId && v.Start == start).ToList();
        if (here.Any(v => v.CustomerId == c.Me.CustomerId))
            return Reply.Procedure(false, $"You have already booked a visit to {location.LocationName} on {Reply.When(start)}.");
        if (here.Count >= location.WebCapacity)
            return Reply.Procedure(false, $"Sorry, the {Reply.When(start)} slot at {location.LocationName} is full.");

        c.State.VisitBookings.Add(new VisitBooking { CustomerId = c.Me.CustomerId, LocationId = locationId, Start = start, BookedOn = c.Now });
        return Reply.Procedure(true, $"Your visit to {location.LocationName} on {Reply.When(start)} is booked.");
    }

    static IResult BookedCheckins(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        var me = c.Me;
        return Reply.Ok(c.State.VisitBookings.Where(v => v.CustomerId == me.CustomerId && v.Start > c.Now).OrderBy(v => v.Start).Select(v => new
        {
            SlotDate = v.Start.Date,
            LocationId = v.LocationId,
            LocationName = c.State.LocationById(v.LocationId)?.LocationName,
            CustomerId = me.CustomerId,
            CustomerName = me.Name,
            MembershipNumber = me.MembershipNo,
            PlanDescription = me.PlanDescription,
            Gender = me.Gender,
            BookingStartDateTime = v.Start,
            BookingEndDateTime = v.Start.AddHours(1),
            CheckinId = (int?)null,
            CheckoutId = (int?)null,
            IsBookedOnWeb = true,
            IsBookedOnPOS = false,
            CancellationDateTime = (DateTime?)null,
            BookingDateTime = v.BookedOn,
            SlotBookingType = "App",
            IsActive = true,
        }).ToList());
    }

    static IResult CancelCheckin(Call c)
    {
        if (c.OtherMemberMessage() is string refused) return Reply.Procedure(false, refused);
        if (c.Body.Date("bookingStartdateTime") is not DateTime start) return Reply.Procedure(false, "Please choose the visit to cancel.");
        var locationId = c.Body.Long("locationId");
        var booking = c.State.VisitBookings.FirstOrDefault(v => v.CustomerId == c.Me.CustomerId && v.LocationId == locationId && v.Start == start);
        var name = locationId is long l ? c.State.LocationById(l)?.LocationName : null;
        if (booking == null) return Reply.Procedure(false, $"You have no visit booked at {name ?? "this location"} on {Reply.When(start)}.");
        if (start <= c.Now) return Reply.Procedure(false, "A visit that has already started can't be cancelled.");
        c.State.VisitBookings.Remove(booking);
        return Reply.Procedure(true, $"Your visit to {name} on {Reply.When(start)} is cancelled.");
    }

    // ---- goals ----

    static IResult GetGoal(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        var g = c.Me.Goal;
        // The app reads the weights as whole numbers (long), so they go out rounded to the kilogram.
        return Reply.Ok(new
        {
            GoalSetting = g == null ? null : new
            {
                g.CustomerGoalSettingId,
                g.TargetVisitPerMonth,
                CurrentWeight = (long)Math.Round(g.CurrentWeight, MidpointRounding.AwayFromZero),
                TargetWeight = (long)Math.Round(g.TargetWeight, MidpointRounding.AwayFromZero),
            },
        }, g == null ? "No goals set yet." : "");
    }

    static IResult UpdateGoal(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        var visits = c.Body.Long("TargetVisitPerMonth");
        var current = c.Body.Dec("CurrentWeight");
        var target = c.Body.Dec("TargetWeight");
        if (visits is null or < 1 or > 31) return Reply.Fail("The target visits per month must be between 1 and 31.");
        if (current is null or <= 0 or > 400) return Reply.Fail("Please enter your current weight in kg.");
        if (target is null or <= 0 or > 400) return Reply.Fail("Please enter your target weight in kg.");

        var g = c.Me.Goal ??= new Goal { CustomerGoalSettingId = c.State.NewGoalId() };
        g.TargetVisitPerMonth = (int)visits;
        g.CurrentWeight = current.Value;
        g.TargetWeight = target.Value;
        return Reply.Ok(new { g.CustomerGoalSettingId }, "Your goals have been saved.");
    }

    // ---- notifications and partners ----

    static IResult Notifications(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        var me = c.Me;
        return Reply.Ok(c.State.Notifications.Where(n => n.CustomerId == me.CustomerId && n.SendAt <= c.Now).OrderByDescending(n => n.SendAt).Select(n => new
        {
            n.CustomerCommunicationId,
            n.CommunicationType,
            CustomerType = "Member",
            CustomerId = me.CustomerId,
            ToEmail = me.Email,
            ToMobileNo = me.CountryCode + me.Mobile,
            n.TemplateName,
            n.TemplateCode,
            n.CommunicationSubject,
            n.CommunicationBody,
            SentOn = n.SendAt,
            ToSendOn = n.SendAt,
            IsSent = true,
            SendMessage = n.CommunicationBody,
            CommunicationStatus = "Sent",
        }).ToList());
    }

    static IResult Partners(Call c) => Reply.Ok(new
    {
        PartnerList = c.State.Partners.Where(p => p.IsActive).Select(p => new
        {
            p.PartnerId, p.PartnerName, p.PartnerDescription, p.PartnerShortDescription, p.PartnerImagePath, p.OfferImagePath, p.IsActive,
        }).ToList(),
    });

    // ---- referrals and feedback ----

    static IResult ReferAFriend(Call c)
    {
        if (c.OtherMember("memberId") is IResult refused) return refused;
        var b = c.Body;
        string first = b.Str("firstName"), last = b.Str("lastName"), email = b.Str("email"), phone = b.Str("phoneNo"), code = b.Str("countryCode");
        if (first == "" || last == "") return Reply.Fail("Please enter your friend's first and last name.");
        if (email == "" && phone == "") return Reply.Fail("Please enter your friend's email or mobile number.");
        if (email != "" && !MailAddress.TryCreate(email, out _)) return Reply.Fail($"{email} is not a valid email address.");
        static string Digits(string s) => new string(s.Where(char.IsDigit).ToArray()).TrimStart('0');
        bool SamePhone(string other) => phone != "" && Digits(other) != "" && Digits(other) == Digits(phone);
        bool SameEmail(string other) => email != "" && string.Equals(other, email, StringComparison.OrdinalIgnoreCase);
        if (c.State.Members.Any(m => SameEmail(m.Email) || SamePhone(m.Mobile)))
            return Reply.Fail($"{first} {last} is already a member of the club.");
        if (c.State.Referrals.Any(r => SameEmail(r.Email) || SamePhone(r.Mobile)))
            return Reply.Fail($"{first} {last} has already been referred.");
        var club = b.Long("homeClubId") is long h && h > 0 ? c.State.LocationById(h) : c.State.LocationById(c.Me.HomeClubId);
        if (club == null) return Reply.Fail("Please choose a club for your friend.");

        var referral = new Referral
        {
            ReferralId = c.State.NewReferralId(), ReferredBy = c.Me.CustomerId, FirstName = first, LastName = last, Email = email,
            CountryCode = code, Mobile = phone, HomeClubId = club.LocationId, ReferralDate = c.Now,
        };
        c.State.Referrals.Add(referral);
        return Reply.Ok(new { referral.ReferralId }, $"Thank you! We will contact {first} about joining {club.LocationName}.");
    }

    static IResult Referrals(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        return Reply.Ok(c.State.Referrals.Where(r => r.ReferredBy == c.Me.CustomerId).OrderByDescending(r => r.ReferralDate).Select(r => new
        {
            CustomerId = r.ReferralId,
            r.FirstName,
            r.LastName,
            Email = r.Email == "" ? null : r.Email,
            r.Mobile,
            r.ReferralDate,
            IsRefferalApproved = (bool?)(r.JoinDate != null ? true : null),
            r.MembershipNo,
            r.PlanDescription,
            r.JoinDate,
            r.HomeClubId,
            HomeClubName = c.State.LocationById(r.HomeClubId)?.LocationName,
            IsJoined = r.JoinDate != null ? "Yes" : "No",
        }).ToList());
    }

    static IResult AddFeedback(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        string type = c.Body.Str("feedbackType"), subject = c.Body.Str("subject"), message = c.Body.Str("message");
        if (type == "") return Reply.Fail("Please choose the type of feedback.");
        if (subject == "") return Reply.Fail("Please enter a subject.");
        if (message == "") return Reply.Fail("Please enter a message.");
        var feedback = new Feedback(c.State.NewFeedbackId(), c.Me.CustomerId, type, subject, message, c.Now);
        c.State.Feedback.Add(feedback);
        return Reply.Ok(new { feedback.FeedbackId }, $"Thank you, we have received your {type.ToLowerInvariant()}.");
    }
}
