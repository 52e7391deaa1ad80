/*
 * Works out when holidays and seasons fall and builds the display plan for a moment from a
 * settings object. Holiday dates come from several sources, each feeding Occurrences: fixed
 * month-day ranges, the Easter algorithm, the runtime's Hebrew, Um al-Qura and Chinese lunisolar
 * calendars, and a lunar-phase series for the Indian feasts. InRange and Season layer the person's
 * typed month-day ranges over those built-in datings. Plan joins the season and holiday rows from
 * Rows with the part of the day and the moon's age.
 */
using System.Globalization;

namespace RalteLin;

public static class SeasonsCalendar {
    /// <summary>
    /// Length in minutes of each slot in rotate mode, so each switched-on entry shows for five
    /// minutes in turn.
    /// </summary>
    public const int RotateMinutes = 5;
    private static readonly HebrewCalendar Hebrew = new();
    private static readonly UmAlQuraCalendar Hijri = new();
    private static readonly ChineseLunisolarCalendar Chinese = new();
    /// <summary>
    /// Indian civil time is UTC plus 5:30; it is added to UTC moon phases so the Indian feasts are
    /// dated on India's clock.
    /// </summary>
    private static readonly TimeSpan India = new(5, 30, 0);

    /// <summary>
    /// The ids are the keys that Occurrences switches on and that settings look up; the last four
    /// rows, flagged true, are the seasons, and order here sets both the rotate order and the order
    /// of ActiveHolidays.
    /// </summary>
    public static readonly IReadOnlyList<SeasonEntry> Entries = new[] {
        new SeasonEntry("christmas", "Christmas", "Christian", false),
        new SeasonEntry("easter", "Easter", "Christian", false),
        new SeasonEntry("ramadan", "Ramadan", "Muslim", false),
        new SeasonEntry("eid-al-fitr", "Eid al-Fitr", "Muslim", false),
        new SeasonEntry("eid-al-adha", "Eid al-Adha", "Muslim", false),
        new SeasonEntry("diwali", "Diwali", "Hindu", false),
        new SeasonEntry("holi", "Holi", "Hindu", false),
        new SeasonEntry("vesak", "Vesak", "Buddhist", false),
        new SeasonEntry("lunar-new-year", "Lunar New Year", "East Asian", false),
        new SeasonEntry("mid-autumn", "Mid-Autumn Festival", "East Asian", false),
        new SeasonEntry("vaisakhi", "Vaisakhi", "Sikh", false),
        new SeasonEntry("hanukkah", "Hanukkah", "Jewish", false),
        new SeasonEntry("passover", "Passover", "Jewish", false),
        new SeasonEntry("rosh-hashanah", "Rosh Hashanah", "Jewish", false),
        new SeasonEntry("new-year", "New Year", "Shared", false),
        new SeasonEntry("nowruz", "Nowruz", "Shared", false),
        new SeasonEntry("kwanzaa", "Kwanzaa", "Shared", false),
        new SeasonEntry("day-of-the-dead", "Day of the Dead", "Shared", false),
        new SeasonEntry("harvest", "Harvest and Thanksgiving", "Shared", false),
        new SeasonEntry("spring", "Spring", "Season", true),
        new SeasonEntry("summer", "Summer", "Season", true),
        new SeasonEntry("autumn", "Autumn", "Season", true),
        new SeasonEntry("winter", "Winter", "Season", true),
    };

    /// <summary>
    /// Returns the first entry with an exactly matching id, or null for an unknown id.
    /// </summary>
    public static SeasonEntry? Entry(string id) =>
        Entries.FirstOrDefault(e => e.Id == id);

    /// <summary>"MM-DD" to (month, day), null when malformed or impossible.</summary>
    public static (int M, int D)? MonthDay(string? s) {
        if (s is null || s.Length != 5 || s[2] != '-') return null;
        if (!int.TryParse(s.AsSpan(0, 2), out var m) || !int.TryParse(s.AsSpan(3, 2), out var d)) return null;
        // Day limits are taken from leap year 2024, so "02-29" is accepted; in a non-leap year Day
        // would clamp such a value instead.
        if (m is < 1 or > 12 || d < 1 || d > DateTime.DaysInMonth(2024, m)) return null;
        return (m, d);
    }

    /// <summary>
    /// Writes the zero-padded "MM-DD" form that the parser above reads back.
    /// </summary>
    public static string MonthDay(DateOnly d) =>
        d.Month.ToString("00", CultureInfo.InvariantCulture) + "-" + d.Day.ToString("00", CultureInfo.InvariantCulture);

    /// <summary>
    /// Clamps the day to the month's length, so day 31 in April becomes 30 and 29 February in 2023
    /// becomes the 28th.
    /// </summary>
    private static DateOnly Day(int y, int m, int d) => new(y, m, Math.Min(d, DateTime.DaysInMonth(y, m)));

    private static (DateOnly From, DateOnly To) Around(DateOnly day, int before, int after) =>
        (day.AddDays(-before), day.AddDays(after));

    /// <summary>
    /// A range whose end falls before its start in the same year ends in the next year: New Year,
    /// 12-30 to 01-01 in 2024, runs from 30 December 2024 to 1 January 2025.
    /// </summary>
    private static (DateOnly From, DateOnly To) Fixed(int y, int m1, int d1, int m2, int d2) {
        var from = Day(y, m1, d1);
        var to = Day(y, m2, d2);
        if (to < from) to = Day(y + 1, m2, d2);
        return (from, to);
    }

    /// <summary>Western Easter Sunday for a year.</summary>
    public static DateOnly Easter(int y) {
        // Pure integer arithmetic; for 2024: a=10, c=20, s=24, d=5, e=0, f=1, h=6, i=4, k=6, m=0,
        // n=5, p=0, so q=123/31=3 and r=123%31+1=31, giving 31 March 2024.
        var a = y % 19;
        var c = y / 100;
        var s = y % 100;
        var d = c / 4;
        var e = c % 4;
        var f = (c + 8) / 25;
        var h = (c - f + 1) / 3;
        var i = (19 * a + c - d - h + 15) % 30;
        var k = s / 4;
        var m = s % 4;
        var n = (32 + 2 * e + 2 * k - i - m) % 7;
        var p = (a + 11 * i + 22 * n) / 451;
        var q = (i + n - 7 * p + 114) / 31;
        var r = (i + n - 7 * p + 114) % 31 + 1;
        return new DateOnly(y, q, r);
    }

    /// <summary>
    /// The runtime's Hebrew calendar numbers months from Tishri, and a leap year inserts an extra
    /// month before Nisan, so Nisan is month 8 in a leap year and 7 otherwise; other months are
    /// passed through as given.
    /// </summary>
    private static DateOnly HebrewDay(int hebrewYear, bool nisan, int monthFromTishri, int day) {
        var month = nisan
            ? (Hebrew.IsLeapYear(hebrewYear) ? 8 : 7)
            : monthFromTishri;
        return DateOnly.FromDateTime(Hebrew.ToDateTime(hebrewYear, month, day, 0, 0, 0, 0));
    }

    private static IEnumerable<DateOnly> HijriDays(int y, int month, int day) {
        // Year 1 Hijri is 622 CE; twelve lunar months is about 0.97 years, so any
        // Gregorian year holds one or two Hijri years. Only dates lying inside the
        // year count.
        var guess = (int)Math.Round((y - 622) * 33.0 / 32.0);
        // For 2024 the guess is round(1402 * 33 / 32) = 1446, and Hijri years 1445 to 1448 are
        // tried in rising order, so the dates come out in calendar order.
        for (var hy = guess - 1; hy <= guess + 2; hy++) {
            DateOnly d;
            try {
                // Years outside 1320 to 1500 are skipped without conversion, and any date the
                // calendar rejects is skipped by the catch.
                if (hy < 1320 || hy > 1500) continue;
                d = DateOnly.FromDateTime(Hijri.ToDateTime(hy, month, day, 0, 0, 0, 0));
            } catch { continue; }
            if (d.Year == y) yield return d;
        }
    }

    /// <summary>Ramadan runs from the evening before its first day through its last day.</summary>
    private static (DateOnly From, DateOnly To) RamadanOf(DateOnly first) {
        // The length of month 9 in the Hijri year holding the first day fixes the end: with 29
        // days the run ends 28 days after the first.
        var y = Hijri.GetYear(first.ToDateTime(TimeOnly.MinValue));
        return (first.AddDays(-1), first.AddDays(Hijri.GetDaysInMonth(y, 9) - 1));
    }

    private static DateOnly? ChineseDay(int y, int month, int day) {
        try {
            // A leap month takes the next month number and pushes later months up by one, so with
            // a leap month numbered 7, month 8 is looked up as 9; any rejected date gives null.
            var leap = Chinese.GetLeapMonth(y);
            var at = leap > 0 && leap <= month ? month + 1 : month;
            return DateOnly.FromDateTime(Chinese.ToDateTime(y, at, day, 0, 0, 0, 0));
        } catch { return null; }
    }

    /// <summary>
    /// Moment of the new moon (whole k) or full moon (k + 0.5) of lunation k, after
    /// Jean Meeus: the mean lunation plus the leading periodic corrections from the
    /// sun's and moon's anomalies, the moon's argument of latitude and the node.
    /// </summary>
    public static DateTime MoonPhase(double k) {
        // The phase is read from the fraction of k: a fraction near 0.5 picks the full-moon
        // series, and floor keeps this working for negative k, where -1.5 also counts as full.
        var full = Math.Abs(k - Math.Floor(k) - 0.5) < 0.01;
        var t = k / 1236.85;
        var t2 = t * t;
        var t3 = t2 * t;
        // The ephemeris runs on dynamical time, which is what the seconds trimmed
        // off at the end account for.
        var jde = 2451550.09766 + 29.530588861 * k + 0.00015437 * t2 - 0.000000150 * t3
                  + 0.00000000073 * t2 * t2;
        // The factor e scales the terms driven by the sun's anomaly, once or twice for the terms
        // with 2 * sun.
        var e = 1 - 0.002516 * t - 0.0000074 * t2;
        var sun = Rad(2.5534 + 29.1053567 * k - 0.0000014 * t2 - 0.00000011 * t3);
        var moon = Rad(201.5643 + 385.81693528 * k + 0.0107582 * t2 + 0.00001238 * t3);
        var mSun = Rad(160.7108 + 390.67050284 * k - 0.0016118 * t2 - 0.00000227 * t3);
        var node = Rad(124.7746 - 1.56375588 * k + 0.0020672 * t2 + 0.00000215 * t3);

        // The two series share their arguments and differ only in their coefficients.
        double corr;
        if (!full) corr =
            -0.40720 * Math.Sin(moon) + 0.17241 * e * Math.Sin(sun) + 0.01608 * Math.Sin(2 * moon)
            + 0.01039 * Math.Sin(2 * mSun) + 0.00739 * e * Math.Sin(moon - sun)
            - 0.00514 * e * Math.Sin(moon + sun) + 0.00208 * e * e * Math.Sin(2 * sun)
            - 0.00111 * Math.Sin(moon - 2 * mSun) - 0.00057 * Math.Sin(moon + 2 * mSun)
            + 0.00056 * e * Math.Sin(2 * moon + sun) - 0.00042 * Math.Sin(3 * moon)
            + 0.00042 * e * Math.Sin(sun + 2 * mSun) + 0.00038 * e * Math.Sin(sun - 2 * mSun)
            - 0.00024 * e * Math.Sin(2 * moon - sun) - 0.00017 * Math.Sin(node);
        else corr =
            -0.40614 * Math.Sin(moon) + 0.17302 * e * Math.Sin(sun) + 0.01614 * Math.Sin(2 * moon)
            + 0.01043 * Math.Sin(2 * mSun) + 0.00734 * e * Math.Sin(moon - sun)
            - 0.00515 * e * Math.Sin(moon + sun) + 0.00209 * e * e * Math.Sin(2 * sun)
            - 0.00111 * Math.Sin(moon - 2 * mSun) - 0.00057 * Math.Sin(moon + 2 * mSun)
            + 0.00056 * e * Math.Sin(2 * moon + sun) - 0.00042 * Math.Sin(3 * moon)
            + 0.00042 * e * Math.Sin(sun + 2 * mSun) + 0.00038 * e * Math.Sin(sun - 2 * mSun)
            - 0.00024 * e * Math.Sin(2 * moon - sun) - 0.00017 * Math.Sin(node);

        // The Julian day is counted from 2451545.0, which is noon on 1 January 2000; for k = 0 the
        // mean term lands about 5.1 days after that noon, before corrections.
        var t0 = new DateTime(2000, 1, 1, 12, 0, 0, DateTimeKind.Utc);
        t0 = t0.AddDays(jde + corr - 2451545.0);
        return t0.AddSeconds(-70); // TT to UT1
    }

    private static DateTime MoonAfter(DateTime utc, bool full) {
        // The lunation count is estimated from the reference instant and then set two lunations
        // back, so the search starts before the target even if the estimate runs a little ahead.
        var k0 = Math.Floor((utc - new DateTime(2000, 1, 6, 18, 14, 0, DateTimeKind.Utc))
                            .TotalDays / 29.530588861) - 2 + (full ? 0.5 : 0);
        // Tries six consecutive lunations and returns the first phase at or after the given
        // moment.
        for (var i = 0; i < 6; i++) {
            var p = MoonPhase(k0 + i);
            if (p >= utc) return p;
        }
        // Reached only when none of the six lands at or after the moment; it returns the last one
        // tried.
        return MoonPhase(k0 + 5);
    }

    /// <summary>Diwali is dated by the first new moon over India after mid-October,
    /// taken a day earlier when that new moon falls before the evening.</summary>
    public static DateOnly Diwali(int y) {
        // The search runs from midnight UTC on 17 October; a new moon at 14:00 India time is
        // before 19:00, so Diwali is taken as the previous day.
        var newMoon = MoonAfter(new DateTime(y, 10, 17, 0, 0, 0, DateTimeKind.Utc), false) + India;
        var day = DateOnly.FromDateTime(newMoon);
        return day.AddDays(newMoon.TimeOfDay < new TimeSpan(19, 0, 0) ? -1 : 0);
    }

    /// <summary>Holi is dated by the full moon of Phalguna (February-March) over India,
    /// a day later when the moon turns full in the evening.</summary>
    public static DateOnly Holi(int y) {
        // A full moon at 20:00 India time is at or after 18:00, so Holi moves to the next day; at
        // 10:00 it stays on the same day.
        var full = MoonAfter(new DateTime(y, 2, 27, 12, 0, 0, DateTimeKind.Utc), true) + India;
        var day = DateOnly.FromDateTime(full);
        return day.AddDays(full.TimeOfDay < new TimeSpan(18, 0, 0) ? 0 : 1);
    }

    /// <summary>Vesak is dated by the full moon of Vaisakha over India.</summary>
    public static DateOnly Vesak(int y) {
        // 18:30 UTC on 30 April is midnight starting 1 May in India, so the first full moon from
        // then on counts.
        var full = MoonAfter(new DateTime(y, 4, 30, 18, 30, 0, DateTimeKind.Utc), true) + India;
        return DateOnly.FromDateTime(full);
    }

    private static double Rad(double deg) => deg * Math.PI / 180.0;

    /// <summary>
    /// Each time a holiday falls in a civil year, as a run of days. Years outside
    /// 1950-2070 have none.
    /// </summary>
    public static IReadOnlyList<(DateOnly From, DateOnly To)> Occurrences(string id, int y) {
        var list = new List<(DateOnly, DateOnly)>();
        // Unknown ids also fall through the switch and give an empty list.
        if (y < 1950 || y > 2070) return list;
        try {
            switch (id) {
                case "christmas":
                    // Christmas covers 11 to 26 December.
                    list.Add(Fixed(y, 12, 11, 12, 26)); break;
                case "easter": {
                    var sunday = Easter(y);
                    // Easter covers Good Friday through Easter Monday.
                    list.Add(Around(sunday, 2, 1));
                    break;
                }
                case "ramadan": {
                    // In a year where Ramadan starts twice, both runs are added, in date order.
                    foreach (var d in HijriDays(y, 9, 1))
                        list.Add(RamadanOf(d));
                    break;
                }
                case "eid-al-fitr": {
                    foreach (var d in HijriDays(y, 10, 1))
                        list.Add(Around(d, 1, 3));
                    break;
                }
                case "eid-al-adha": {
                    foreach (var d in HijriDays(y, 12, 10))
                        list.Add(Around(d, 1, 3));
                    break;
                }
                case "diwali":
                    list.Add(Around(Diwali(y), 2, 2));
                    break;
                case "holi":
                    list.Add(Around(Holi(y), 1, 1));
                    break;
                case "vesak":
                    list.Add(Around(Vesak(y), 1, 1));
                    break;
                case "lunar-new-year": {
                    var cny = ChineseDay(y, 1, 1);
                    // From the eve of the new year through fourteen days after its first day.
                    if (cny is DateOnly d) list.Add((d.AddDays(-1), d.AddDays(14)));
                    break;
                }
                case "mid-autumn": {
                    var mid = ChineseDay(y, 8, 15);
                    if (mid is DateOnly d) list.Add(Around(d, 1, 1));
                    break;
                }
                case "vaisakhi":
                    list.Add(Fixed(y, 4, 13, 4, 14));
                    break;
                case "hanukkah":
                    // Hebrew year y + 3761 begins in the autumn of civil year y, so its Tishri and
                    // Kislev dates land in y; Passover's Nisan is in the spring, so it uses y +
                    // 3760.
                    list.Add(Around(HebrewDay(y + 3761, false, 3, 25), 1, 7)); break;
                case "passover":
                    list.Add(Around(HebrewDay(y + 3760, true, 0, 15), 1, 7)); break;
                case "rosh-hashanah":
                    list.Add(Around(HebrewDay(y + 3761, false, 1, 1), 1, 1)); break;
                case "new-year":
                    // Fixed carries the 1 January end into the next year, so this year's run
                    // closes on 1 January of y + 1.
                    list.Add(Fixed(y, 12, 30, 1, 1));
                    break;
                case "nowruz":
                    list.Add(Fixed(y, 3, 19, 3, 22));
                    break;
                case "kwanzaa":
                    list.Add(Fixed(y, 12, 26, 1, 1)); break;
                case "day-of-the-dead":
                    list.Add(Fixed(y, 10, 31, 11, 2)); break;
                case "harvest": {
                    var nov1 = new DateOnly(y, 11, 1);
                    // (4 - weekday + 7) % 7 is the number of days to the first Thursday; for 2024,
                    // 1 November is a Friday, so 6 days gives 7 November and 21 more gives 28
                    // November.
                    var thanksgiving =
                        nov1.AddDays((4 - (int)nov1.DayOfWeek + 7) % 7 + 21); // 4th Thursday
                    list.Add(Around(thanksgiving, 3, 1));
                    break;
                }
            }
        } catch {
            // A conversion the runtime's calendar tables will not take must not lose
            // the rest of the year, so the year holds whatever came before it.
        }
        return list;
    }

    /// <summary>The next occurrence that has not yet closed, starting a year back so a
    /// feast straddling New Year (New Year, Kwanzaa) still shows while running.</summary>
    public static (DateOnly From, DateOnly To)? Upcoming(string id, DateOnly today) {
        // The runs come out of each year in date order, so the first that has not closed by today
        // is the nearest; null comes back for unknown ids or years out of range.
        for (var y = today.Year - 1; y <= today.Year + 2; y++)
            foreach (var occ in Occurrences(id, y))
                if (occ.To >= today) return occ;
        return null;
    }

    private static bool InYearly(
        (int M, int D) from, (int M, int D) to, DateOnly d) {
        var f = from.M * 100 + from.D;
        var t = to.M * 100 + to.D;
        var x = d.Month * 100 + d.Day;
        // Dates are compared as month * 100 + day; a range like 12-20 to 01-05 has f > t and wraps
        // the year end, so 2 January (102) is inside.
        return f <= t ? x >= f && x <= t : x >= f || x <= t;
    }

    // (name, latitude, longitude), whole degrees.
    public static readonly IReadOnlyList<(string Name, int Lat, int Lon)> Places = new[] {
        ("Accra", 6, 0), ("Addis Ababa", 9, 39), ("Anchorage", 61, -150),
        ("Athens", 38, 24), ("Atlanta", 34, -84), ("Auckland", -37, 175),
        ("Bangkok", 14, 101), ("Beijing", 40, 116), ("Bengaluru", 13, 78),
        ("Berlin", 52, 13), ("Bogota", 5, -74), ("Buenos Aires", -35, -58),
        ("Cairo", 30, 31), ("Cape Town", -34, 18), ("Caracas", 10, -67),
        ("Casablanca", 34, -8), ("Chicago", 42, -88), ("Colombo", 7, 80),
        ("Delhi", 29, 77), ("Denver", 40, -105), ("Dhaka", 24, 90),
        ("Dubai", 25, 55), ("Dublin", 53, -6), ("Hanoi", 21, 106),
        ("Havana", 23, -82), ("Hong Kong", 22, 114), ("Honolulu", 21, -158),
        ("Houston", 30, -95), ("Istanbul", 41, 29), ("Jakarta", -6, 107),
        ("Jerusalem", 32, 35), ("Johannesburg", -26, 28), ("Karachi", 25, 67),
        ("Kathmandu", 28, 85), ("Kinshasa", -4, 15), ("Kolkata", 23, 88),
        ("Kuala Lumpur", 3, 102), ("Kyiv", 50, 31), ("Lagos", 6, 3),
        ("Lima", -12, -77), ("Lisbon", 39, -9), ("London", 51, 0),
        ("Los Angeles", 34, -118), ("Madrid", 40, -4), ("Manila", 15, 121),
        ("Melbourne", -38, 145), ("Mexico City", 19, -99), ("Miami", 26, -80),
        ("Moscow", 56, 38), ("Mumbai", 19, 73), ("Nairobi", -1, 37),
        ("New York", 41, -74), ("Paris", 49, 2), ("Perth", -32, 116),
        ("Reykjavik", 64, -22), ("Rio de Janeiro", -23, -43), ("Riyadh", 25, 47),
        ("Rome", 42, 12), ("San Francisco", 38, -122), ("Santiago", -33, -71),
        ("Sao Paulo", -24, -47), ("Seattle", 48, -122), ("Seoul", 38, 127),
        ("Shanghai", 31, 121), ("Singapore", 1, 104), ("Stockholm", 59, 18),
        ("Sydney", -34, 151), ("Tehran", 36, 51), ("Tokyo", 36, 140),
        ("Toronto", 44, -79), ("Vancouver", 49, -123), ("Warsaw", 52, 21),
        ("Washington", 39, -77),
    };
    /// <summary>
    /// Linear search by exact name, returning the first match or null when the name is not listed.
    /// </summary>
    public static int? PlaceLat(string name) { foreach (var p in Places) if (p.Name == name) return p.Lat; return null; }
    public static int? PlaceLon(string name) { foreach (var p in Places) if (p.Name == name) return p.Lon; return null; }

    /// <summary>Sunrise and sunset, in hours around a noon of 12, for a latitude and day
    /// of year, by the hour-angle formula.</summary>
    public static (double Rise, double Set) SunTimes(double lat, int dayOfYear) {
        // The result is solar time, not clock time: at an equinox the declination is near zero, so
        // cos is 0 and the half day is 90 / 15 = 6 hours, giving 6 and 18.
        var decl = 23.44 * Math.Sin(2 * Math.PI * (284 + dayOfYear) / 365) * Math.PI / 180;
        var cos = -Math.Tan(lat * Math.PI / 180) * Math.Tan(decl);
        // Clamping covers polar day and night: cos = -1 gives a 12-hour half day (rise 0, set 24),
        // and cos = 1 gives rise and set both at 12.
        var halfDay = Math.Acos(Math.Clamp(cos, -1, 1)) * 180 / Math.PI / 15;
        return (12 - halfDay, 12 + halfDay);
    }

    public static double MoonAge(DateTime utc) {
        const double synodicDays = 29.530588853;
        // Gives the fraction of a lunation since the reference instant, always in 0 up to 1; floor
        // keeps moments before the reference in that range too.
        var days = (utc - new DateTime(2000, 1, 6, 18, 14, 0, DateTimeKind.Utc)).TotalDays;
        var age = days / synodicDays;
        return age - Math.Floor(age);
    }

    /// <summary>The named part of the day at the given moment, read on US Eastern time at
    /// latitude 41, with how far through that part it is.</summary>
    public static (string Sky, double SunAt) SkyAt(SeasonsSettings s, DateTime local, DateTime utc) {
        var wall = local;
        try {
            // A zone lookup or conversion failure leaves the given local time in place.
            var tz = TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");
            wall = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc, DateTimeKind.Utc), tz);
        } catch {
            // Without the timezone the given local time stands.
        }
        var hour = wall.TimeOfDay.TotalHours;
        var (rise, set) = SunTimes(41, wall.DayOfYear);

        // Dawn and dusk are the 45 minutes either side of sunrise and sunset; dawn is checked
        // first, so it wins where the windows overlap.
        const double window = 0.75;
        if (Math.Abs(hour - rise) <= window) return ("dawn", 0);
        if (Math.Abs(hour - set) <= window) return ("dusk", 1);
        if (hour > rise && hour < set) return ("day", (hour - rise) / (set - rise));
        // Night progress is hours since sunset over the night's length: with rise 6 and set 18,
        // 21:00 gives 3 / 12 = 0.25 and 03:00 gives 9 / 12 = 0.75.
        var past = hour >= set ? hour - set : hour + 24 - set;
        return ("night", Math.Clamp(past / (24 - (set - rise)), 0, 1));
    }

    /// <summary>The astronomical season for a day, reversed for the far side of the equator.</summary>
    public static string NaturalSeason(DateOnly d, bool south) {
        var x = d.Month * 100 + d.Day;
        // Seasons start on 20 March, 21 June, 22 September and 21 December; adding 2 swaps north
        // for south, so 5 January is winter (3) in the north and summer (1) in the south.
        var i = x >= 320 && x < 621 ? 0 : x >= 621 && x < 922 ? 1 : x >= 922 && x < 1221 ? 2 : 3;
        return SeasonIds[south ? (i + 2) % 4 : i];
    }

    private static readonly string[] SeasonIds = { "spring", "summer", "autumn", "winter" };

    public static bool InRange(SeasonsSettings s, string id, DateOnly d) {
        // If either typed date is missing or malformed, the typed range is dropped and the
        // built-in dating applies.
        var item = s.Item(id);
        // A date range the person typed outranks the built-in dating.
        if (MonthDay(item.From) is (int m1, int d1) && MonthDay(item.To) is (int m2, int d2))
            return InYearly((m1, d1), (m2, d2), d);
        var entry = Entry(id);
        // Seasons without a typed range follow the natural season for the hemisphere.
        if (entry is not null && entry.IsSeason) return NaturalSeason(d, s.South) == id;
        for (var y = d.Year - 1; y <= d.Year + 1; y++) // neighbouring years can run into this one
            foreach (var occ in Occurrences(id, y))
                if (d >= occ.From && d <= occ.To) return true;
        return false;
    }

    /// <summary>The season for a day: a switched-on season with its own dates that covers
    /// the day, else the natural season or the nearest switched-on one before it.</summary>
    public static string Season(SeasonsSettings s, DateOnly d) {
        // The first season in spring-to-winter order that is on, has a From value and covers the
        // day wins.
        foreach (var id in SeasonIds)
            if (s.Item(id).On && s.Item(id).From is not null && InRange(s, id, d)) return id;
        var want = Array.IndexOf(SeasonIds, NaturalSeason(d, s.South));
        // Walks back from the natural season: natural autumn with autumn off tries summer, then
        // spring, then winter.
        for (var back = 0; back < 4; back++) {
            var id = SeasonIds[(want - back + 4) % 4];
            if (s.Item(id).On) return id;
        }
        // Reached only when no season is switched on.
        return "spring";
    }

    /// <summary>Every switched-on holiday running on the day.</summary>
    public static IReadOnlyList<string> ActiveHolidays(SeasonsSettings s, DateOnly d) =>
        Entries
            .Where(e => !e.IsSeason && s.Item(e.Id).On && InRange(s, e.Id, d))
            .Select(e => e.Id)
            .ToArray();

    public static SeasonsPlan Plan(SeasonsSettings s, DateTime local) {
        // Rows are built first, and the sky and moon fields are then filled in on a copy through
        // with.
        var (sky, skyAt) = SkyAt(s, local, local.ToUniversalTime());
        return Rows(s, local) with {
            Sky = sky,
            SunAt = skyAt,
            Moon = MoonAge(local.ToUniversalTime()),
        };
    }

    private static SeasonsPlan Rows(SeasonsSettings s, DateTime local) {
        var d = DateOnly.FromDateTime(local);
        // In one mode a chosen season shows alone, and a chosen holiday shows with the day's
        // season; an unknown choice falls through to the default below.
        if (s.Mode == "one") {
            var one = Entry(s.One);
            if (one is not null)
                return one.IsSeason
                    ? new SeasonsPlan(one.Id, Array.Empty<string>())
                    : new SeasonsPlan(Season(s, d), new[] { one.Id });
        }
        if (s.Mode == "rotate") {
            var rungs = Entries.Where(e => s.Item(e.Id).On).ToArray();
            if (rungs.Length > 0) {
                // Counts whole minutes since 1 January 2000 in local time and divides by
                // RotateMinutes: at 00:17 on that day the slot is 3, so with four entries on, the
                // fourth is shown.
                var slot = (long)(local - new DateTime(2000, 1, 1)).TotalMinutes / RotateMinutes;
                var pick = rungs[(int)(slot % rungs.Length)];
                return pick.IsSeason
                    ? new SeasonsPlan(pick.Id, Array.Empty<string>())
                    : new SeasonsPlan(Season(s, d), new[] { pick.Id });
            }
        }
        // The default is the day's season with every switched-on holiday running that day.
        return new SeasonsPlan(Season(s, d), ActiveHolidays(s, d));
    }
}
