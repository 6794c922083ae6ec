// Stands in for the club's REST server (a stand-in, not the real server): the member's sessions
// (personal training, cryo, massage, group training) and GX classes, their slots and bookings.
namespace PellaVik.ClubStandIn;

static class SessionEndpoints
{
    public static void Map(WebApplication app, ClubState state)
    {
        Routes.Post(app, state, "/api/app/PersonalTrainingPage", true, c => Page(c, "PT"));
        Routes.Post(app, state, "/api/app/CryoPage", true, c => Page(c, "Cryo"));
        Routes.Post(app, state, "/api/app/MassagePage", true, c => Page(c, "Massage"));
        Routes.Post(app, state, "/api/app/GroupTraining", true, c => Page(c, "Group"));
        Routes.Post(app, state, "/api/app/GetSlots", true, GetSlots);
        Routes.Post(app, state, "/api/CalendarEvent/SaveBooking", true, SaveBooking);
        Routes.Post(app, state, "/api/CalendarEvent/CancelBooking", true, CancelBooking);
        Routes.Post(app, state, "/api/app/GxClassPage", true, GxClassPage);
        Routes.Post(app, state, "/api/app/GetGxSlots", true, GetGxSlots);
        Routes.Post(app, state, "/api/CalendarEvent/SaveGxBooking", true, SaveGxBooking);
    }

    static readonly Dictionary<string, string> KindNames = new()
    {
        ["PT"] = "personal training session", ["Cryo"] = "cryo session", ["Massage"] = "massage", ["Group"] = "group training session",
    };

    // ---- sessions ----

    static IResult Page(Call c, string kind)
    {
        if (c.OtherMember() is IResult refused) return refused;
        var mine = c.State.Sessions.Where(s => s.CustomerId == c.Me.CustomerId && s.Kind == kind).OrderBy(s => s.ConductionId).ToList();
        var home = c.Me.HomeClubId;
        var trainers = c.State.Employees.Where(e => e.Services.Contains(kind) && e.Locations.Contains(home)).Select(e => new
        {
            UserId = e.EmployeeProfileId, FName = e.FirstName, LName = e.LastName, FullName = e.Name,
            Email = e.CommunicationEmail, NickName = e.FirstName, UserImage = e.EmployeeImage,
        });
        return Reply.Ok(new
        {
            TrainerList = trainers.ToList(),
            RemainingSessions = mine.Where(s => s.BookingDateTime == null).Select(s => SessionJson(c, s, mine)).ToList(),
            UpcomingSessions = mine.Where(s => s.BookingDateTime > c.Now).OrderBy(s => s.BookingDateTime).Select(s => SessionJson(c, s, mine)).ToList(),
            PreviousSessions = mine.Where(s => s.BookingDateTime <= c.Now).OrderByDescending(s => s.BookingDateTime).Select(s => SessionJson(c, s, mine)).ToList(),
        });
    }

    static object SessionJson(Call c, Session s, List<Session> package)
    {
        var trainer = c.State.EmployeeById(s.TrainerId);
        var upcoming = s.BookingDateTime > c.Now;
        return new
        {
            ConductionId = s.ConductionId,
            SlotBookingId = (int?)null,
            TrainerId = s.TrainerId,
            Trainer = trainer?.Name ?? "",
            ItemDescription = s.ItemDescription,
            SessionNumber = package.IndexOf(s) + 1,
            BookingDateTime = s.BookingDateTime,
            ConductionDateTime = s.BookingDateTime <= c.Now ? s.BookingDateTime : null,
            Remarks = (string?)null,
            ShowBooking = s.BookingDateTime == null,
            ShowCancelBooking = upcoming,
            BookingCancelConfirmationMessage = upcoming
                ? $"Cancel your {KindNames[s.Kind]} with {trainer?.Name} on {Reply.When(s.BookingDateTime!.Value)}?" : null,
        };
    }

    static IEnumerable<DateTime> WorkingHours(Employee e, DateTime day)
    {
        for (var h = e.StartHour; h < e.EndHour; h++) yield return day.Date.AddHours(h);
    }

    static bool Holds(ClubState state, int trainerId, DateTime start) =>
        state.Sessions.Any(s => s.TrainerId == trainerId && s.BookingDateTime == start);

    static bool MemberBusy(Call c, DateTime start) =>
        c.State.Sessions.Any(s => s.CustomerId == c.Me.CustomerId && s.BookingDateTime == start);

    static IResult GetSlots(Call c)
    {
        var session = c.Body.Long("conductedBy") is long id ? c.State.Sessions.FirstOrDefault(s => s.ConductionId == id) : null;
        if (session == null || session.CustomerId != c.Me.CustomerId) return Reply.Fail("This session was not found.");
        if (c.Body.Date("bookingDate") is not DateTime day) return Reply.Fail("Please choose a date.");
        var location = c.Body.Long("locationId") is long l ? c.State.LocationById(l) : null;
        if (location == null) return Reply.Fail("This location was not found.");
        var trainer = c.State.EmployeeById(session.TrainerId)!;
        if (!trainer.Locations.Contains(location.LocationId))
            return Reply.Ok(new { SlotList = Array.Empty<object>() }, $"{trainer.Name} does not work at {location.LocationName}.");

        // Free: in the future, the trainer not taken, and the member not already booked at that hour.
        var free = WorkingHours(trainer, day)
            .Where(t => t > c.Now && !Holds(c.State, trainer.EmployeeProfileId, t) && !MemberBusy(c, t)).Select(t => new
        {
            EmployeeSlotId = ClubState.EmployeeSlotId(trainer.EmployeeProfileId, t),
            Capacity = 1,
            Booked = 0,
            StartTime = t,
            CalendarDate = t,
            BookingConfirmationMessage = $"Book your {KindNames[session.Kind]} with {trainer.Name} on {Reply.When(t)}?",
        }).ToList();
        return Reply.Ok(new { SlotList = free }, free.Count == 0 ? $"{trainer.Name} has no free slots on {Reply.Day(day)}." : "");
    }

    static IResult SaveBooking(Call c)
    {
        var session = c.Body.Long("conductionId") is long id ? c.State.Sessions.FirstOrDefault(s => s.ConductionId == id) : null;
        if (session == null || session.CustomerId != c.Me.CustomerId) return Reply.Fail("This session was not found.");
        if (session.BookingDateTime != null)
            return Reply.Fail($"This session is already booked for {Reply.When(session.BookingDateTime.Value)}.");
        if (c.Body.Long("employeeSlotId") is not long slotId || !ClubState.DecodeEmployeeSlot(slotId, out var trainerId, out var start))
            return Reply.Fail("This slot was not found.");
        var trainer = c.State.EmployeeById(trainerId);
        if (trainer == null || !WorkingHours(trainer, start).Contains(start)) return Reply.Fail("This slot was not found.");
        if (trainerId != session.TrainerId) return Reply.Fail($"This slot is {trainer.Name}'s; your session is with {c.State.EmployeeById(session.TrainerId)?.Name}.");
        if (start <= c.Now) return Reply.Fail("This slot has already started. Please choose a later time.");
        if (Holds(c.State, trainerId, start)) return Reply.Fail($"Sorry, {Reply.When(start)} with {trainer.Name} has just been taken. Please choose another time.");
        if (MemberBusy(c, start))
            return Reply.Fail($"You already have a session booked at {Reply.When(start)}.");

        session.BookingDateTime = start;
        return Reply.Ok(new { session.ConductionId, BookingDateTime = start },
            $"Your {KindNames[session.Kind]} with {trainer.Name} is booked for {Reply.When(start)}.");
    }

    static IResult CancelBooking(Call c)
    {
        var id = c.Body.Long("conductionId") ?? 0;
        var session = c.State.Sessions.FirstOrDefault(s => s.ConductionId == id && s.CustomerId == c.Me.CustomerId);
        if (session != null)
        {
            if (session.BookingDateTime is not DateTime at) return Reply.Fail("This session is not booked.");
            if (at <= c.Now) return Reply.Fail("A session that has already started can't be cancelled.");
            session.BookingDateTime = null;
            return Reply.Ok(null, $"Your {KindNames[session.Kind]} with {c.State.EmployeeById(session.TrainerId)?.Name} on {Reply.When(at)} is cancelled.");
        }
        var booking = c.State.GxBookings.FirstOrDefault(b => b.ConductionId == id && b.CustomerId == c.Me.CustomerId);
        if (booking == null) return Reply.Fail("This booking was not found.");
        if (booking.ClassStart <= c.Now) return Reply.Fail("A class that has already started can't be cancelled.");
        c.State.GxBookings.Remove(booking);
        return Reply.Ok(null, $"Your place in {c.State.ClassById(booking.ClassId)?.ClassName} on {Reply.When(booking.ClassStart)} is cancelled.");
    }

    // ---- GX classes ----

    static IResult GxClassPage(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        var mine = c.State.GxBookings.Where(b => b.CustomerId == c.Me.CustomerId).ToList();
        object Row(GxBooking b)
        {
            var cls = c.State.ClassById(b.ClassId)!;
            var upcoming = b.ClassStart > c.Now;
            return new
            {
                ConductionId = b.ConductionId,
                SlotBookingId = ClubState.GxSlotBookingId(cls.ClassId, b.ClassStart),
                TrainerId = cls.TrainerId,
                Trainer = c.State.EmployeeById(cls.TrainerId)?.Name ?? "",
                ItemDescription = cls.ClassName,
                BookingDateTime = b.ClassStart,
                RoomName = cls.Room,
                ClassImage = cls.ClassImage,
                ClassShortDescription = cls.ShortDescription,
                ShowCancelBooking = upcoming,
                BookingCancelConfirmationMessage = upcoming ? $"Cancel your place in {cls.ClassName} on {Reply.When(b.ClassStart)}?" : null,
            };
        }
        return Reply.Ok(new
        {
            UpcomingSessions = mine.Where(b => b.ClassStart > c.Now).OrderBy(b => b.ClassStart).Select(Row).ToList(),
            PreviousSessions = mine.Where(b => b.ClassStart <= c.Now).OrderByDescending(b => b.ClassStart).Select(Row).ToList(),
        });
    }

    static IResult GetGxSlots(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        var location = c.Body.Long("locationId") is long l ? c.State.LocationById(l) : null;
        if (location == null) return Reply.Fail("This location was not found.");
        if (c.Body.Date("bookingDate") is not DateTime day) return Reply.Fail("Please choose a date.");

        var list = c.State.GxClasses
            .Where(k => k.LocationId == location.LocationId && k.RunsOn(day) && k.StartOn(day) > c.Now)
            .OrderBy(k => k.StartOn(day))
            .Select(k =>
            {
                var start = k.StartOn(day);
                var trainer = c.State.EmployeeById(k.TrainerId);
                var booked = c.State.GxBookings.Count(b => b.ClassId == k.ClassId && b.ClassStart == start);
                var id = ClubState.GxSlotBookingId(k.ClassId, start);
                return new
                {
                    ID = id,
                    LocationId = location.LocationId,
                    LocationName = location.LocationName,
                    EmployeeProfileId = k.TrainerId,
                    EmployeeName = trainer?.Name ?? "",
                    EmployeeImageName = trainer?.EmployeeImage,
                    CalendarDate = start,
                    StartTime = start,
                    EndTime = start.AddMinutes(k.Minutes),
                    SlotBookingId = id,
                    Capacity = k.Capacity,
                    Booked = booked,
                    RoomName = k.Room,
                    ItemId = k.ClassId,
                    SlotDescription = k.ClassName,
                    ClassShortDescription = k.ShortDescription,
                    ClassImage = k.ClassImage,
                    BookingConfirmationMessage = booked >= k.Capacity
                        ? $"{k.ClassName} on {Reply.When(start)} is full."
                        : $"Book {k.ClassName}\nTime: {Reply.When(start)}\nBy {trainer?.Name}\n{k.Capacity - booked} of {k.Capacity} places left.",
                };
            }).ToList();
        return Reply.Ok(new { GxSlotList = list }, list.Count == 0 ? $"No classes left at {location.LocationName} on {Reply.Day(day)}." : "");
    }

    static IResult SaveGxBooking(Call c)
    {
        if (c.OtherMember() is IResult refused) return refused;
        GxClass? cls = null;
        DateTime date = default;
        if (c.Body.Long("slotBookingId") is long id && ClubState.DecodeGxSlot(id, out var classId, out date))
            cls = c.State.ClassById(classId);
        if (cls == null || !cls.RunsOn(date)) return Reply.Fail("This class was not found.");
        var start = cls.StartOn(date);
        if (start <= c.Now) return Reply.Fail($"{cls.ClassName} on {Reply.When(start)} has already started.");
        var bookings = c.State.GxBookings.Where(b => b.ClassId == cls.ClassId && b.ClassStart == start).ToList();
        if (bookings.Any(b => b.CustomerId == c.Me.CustomerId)) return Reply.Fail($"You have already booked {cls.ClassName} on {Reply.When(start)}.");
        if (bookings.Count >= cls.Capacity) return Reply.Fail($"Sorry, {cls.ClassName} on {Reply.When(start)} is full.");

        var booking = new GxBooking { ConductionId = c.State.NewConductionId(), CustomerId = c.Me.CustomerId, ClassId = cls.ClassId, ClassStart = start, BookedOn = c.Now };
        c.State.GxBookings.Add(booking);
        return Reply.Ok(new { booking.ConductionId, BookingDateTime = start },
            $"You are booked into {cls.ClassName} on {Reply.When(start)}.");
    }
}
