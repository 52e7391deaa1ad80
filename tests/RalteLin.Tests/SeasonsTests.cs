/*
 * Tests the seasonal theme code. SeasonsSettings parses and writes the saved choices, dropping
 * what it cannot use. SeasonsCalendar dates holidays per year, finds the occurrence running or
 * next, reads month-day text and builds a Plan of season, holidays, sky and moon for a moment.
 * Times are built in UTC and converted to local, so the results do not depend on the machine's
 * zone.
 */
namespace RalteLin.Tests;

public class SeasonsSettingsTests
{
    [Fact]
    public void ReadsAndWritesThePersistedChoices()
    {
        var s = SeasonsSettings.Parse("""
            {"mode":"one","one":"diwali","south":true,"place":"",
             "items":{"christmas":{"on":false},"summer":{"on":true,"from":"06-01","to":"08-31"},"easter":{"on":true}}}
            """);
        Assert.Equal(("one", "diwali", true), (s.Mode, s.One, s.South));
        Assert.False(s.Item("christmas").On);
        Assert.Equal(("06-01", "08-31"), (s.Item("summer").From, s.Item("summer").To));
        // holi is not listed yet reads as on, so on is the default for an item.
        Assert.True(s.Item("holi").On);
        // easter, on with no window, matches the default and is left out of the output; christmas
        // and summer differ and stay. Re-parsing the output writes the same text.
        Assert.Equal(
            """{"mode":"one","one":"diwali","south":true,"place":"","items":{"christmas":{"on":false},"summer":{"on":true,"from":"06-01","to":"08-31"}}}""",
            s.ToJson());
        Assert.Equal(s.ToJson(), SeasonsSettings.Parse(s.ToJson()).ToJson());
    }

    [Fact]
    public void DropsWhatItCannotUse()
    {
        var s = SeasonsSettings.Parse("""
            {"mode":"sometimes","one":"groundhog-day",
             "items":{"comet":{"on":false},"easter":{"on":false,"from":"03-01"},"holi":{"from":"02-30","to":"03-10"}}}
            """);
        // An unknown mode becomes auto, an unknown theme becomes empty and the unknown comet item
        // is dropped. easter keeps its on false but loses a from given without a to, and holi
        // stays listed while its impossible start is dropped.
        Assert.Equal(("auto", ""), (s.Mode, s.One));
        Assert.Equal(new[] { "easter", "holi" }, s.Items.Keys.Order());
        Assert.Null(s.Item("easter").From);
        Assert.Null(s.Item("holi").From);
    }

    /// <summary>
    /// A known place sets the hemisphere and overrides the south flag either way. An unknown place
    /// is cleared to empty, and here the given south true stands.
    /// </summary>
    [Theory]
    [InlineData("""{"south":false,"place":"Sydney"}""", true, "Sydney")]
    [InlineData("""{"south":true,"place":"London"}""", false, "London")]
    [InlineData("""{"south":true,"place":"Atlantis"}""", true, "")]
    [InlineData("""{"south":true}""", true, "")]
    public void AKnownPlaceOverridesTheHemisphere(string json, bool south, string place)
    {
        var s = SeasonsSettings.Parse(json);
        Assert.Equal((south, place), (s.South, s.Place));
    }

    /// <summary>
    /// Any input that is not an object of the right field types gives the full defaults, not a
    /// partial read; a wrongly typed south discards the valid mode too.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("not json")]
    [InlineData("[1,2]")]
    [InlineData("""{"mode":"one","south":"yes"}""")]
    [InlineData("""{"mode":5}""")]
    public void UnreadableInputGivesDefaults(string json) =>
        Assert.Equal(new SeasonsSettings().ToJson(), SeasonsSettings.Parse(json).ToJson());
}

public class SeasonsCalendarTests
{
    static DateOnly D(int y, int m, int d) => new(y, m, d);

    /// <summary>
    /// Each id has exactly one span per year. hanukkah and new-year run into the next year, and
    /// mid-autumn is checked in two years.
    /// </summary>
    [Theory]
    [InlineData("easter", 2024, "2024-03-29", "2024-04-01")]
    [InlineData("easter", 2025, "2025-04-18", "2025-04-21")]
    [InlineData("ramadan", 2024, "2024-03-10", "2024-04-09")]
    [InlineData("eid-al-adha", 2024, "2024-06-15", "2024-06-19")]
    [InlineData("hanukkah", 2024, "2024-12-25", "2025-01-02")]
    [InlineData("passover", 2024, "2024-04-22", "2024-04-30")]
    [InlineData("rosh-hashanah", 2024, "2024-10-02", "2024-10-04")]
    [InlineData("lunar-new-year", 2024, "2024-02-09", "2024-02-24")]
    [InlineData("mid-autumn", 2024, "2024-09-16", "2024-09-18")]
    [InlineData("mid-autumn", 2006, "2006-10-05", "2006-10-07")]
    [InlineData("diwali", 2024, "2024-10-29", "2024-11-02")]
    [InlineData("holi", 2024, "2024-03-24", "2024-03-26")]
    [InlineData("vesak", 2024, "2024-05-22", "2024-05-24")]
    [InlineData("harvest", 2024, "2024-11-25", "2024-11-29")]
    [InlineData("new-year", 2024, "2024-12-30", "2025-01-01")]
    [InlineData("christmas", 2024, "2024-12-11", "2024-12-26")]
    public void KnowsWhenEachHolidayFalls(string id, int year, string from, string to) =>
        Assert.Equal(new[] { (DateOnly.Parse(from), DateOnly.Parse(to)) }, Occurrences(id, year));

    static (DateOnly, DateOnly)[] Occurrences(string id, int year) => SeasonsCalendar.Occurrences(id, year).ToArray();

    [Fact]
    public void DatesTheMovingFeastsAndTheMoon()
    {
        Assert.Equal(D(2024, 3, 31), SeasonsCalendar.Easter(2024));
        Assert.Equal(D(2023, 11, 12), SeasonsCalendar.Diwali(2023));
        Assert.Equal(D(2023, 3, 8), SeasonsCalendar.Holi(2023));
        Assert.Equal(D(2021, 3, 29), SeasonsCalendar.Holi(2021));
        Assert.Equal(D(2025, 5, 12), SeasonsCalendar.Vesak(2025));
        // MoonPhase takes a count, including halves, and returns a time, checked here within
        // half-hour windows.
        Assert.InRange(SeasonsCalendar.MoonPhase(0), new DateTime(2000, 1, 6, 18, 0, 0), new DateTime(2000, 1, 6, 18, 30, 0));
        Assert.InRange(SeasonsCalendar.MoonPhase(300.5), new DateTime(2024, 4, 23, 23, 30, 0), new DateTime(2024, 4, 24, 0, 0, 0));
    }

    [Fact]
    public void AYearOutsideTheTablesHasNone()
    {
        // Dating covers a fixed range of years, with the first and last giving an occurrence and
        // one year beyond either giving none; an unknown id gives none as well.
        Assert.Empty(SeasonsCalendar.Occurrences("easter", 1949));
        Assert.Empty(SeasonsCalendar.Occurrences("christmas", 2071));
        Assert.Empty(SeasonsCalendar.Occurrences("groundhog-day", 2024));
        Assert.NotEmpty(SeasonsCalendar.Occurrences("easter", 1950));
        Assert.NotEmpty(SeasonsCalendar.Occurrences("easter", 2070));
    }

    [Fact]
    public void AFeastAcrossNewYearStillShowsWhileItRuns()
    {
        // Upcoming returns the occurrence still running on the given day even if it began the year
        // before. The day after it ends moves to the next year's span, and past the tables there
        // is none.
        Assert.Equal((D(2024, 12, 26), D(2025, 1, 1)), SeasonsCalendar.Upcoming("kwanzaa", D(2025, 1, 1)));
        Assert.Equal((D(2025, 12, 26), D(2026, 1, 1)), SeasonsCalendar.Upcoming("kwanzaa", D(2025, 1, 2)));
        Assert.Null(SeasonsCalendar.Upcoming("easter", D(2070, 6, 1)));
    }

    [Theory]
    [InlineData("02-29", 2, 29)]
    [InlineData("12-31", 12, 31)]
    [InlineData("02-30", 0, 0)]
    [InlineData("13-01", 0, 0)]
    [InlineData("1-01", 0, 0)]
    [InlineData("01/01", 0, 0)]
    [InlineData(null, 0, 0)]
    public void ReadsMonthDays(string? text, int month, int day)
    {
        // Only two-digit month and day joined by a dash are read, and impossible days such as
        // 02-30 give null. 02-29 is accepted without a year, and formatting a date gives back the
        // same text.
        Assert.Equal(month == 0 ? null : (month, day), SeasonsCalendar.MonthDay(text));
        if (month > 0) Assert.Equal(text, SeasonsCalendar.MonthDay(D(2024, month, day)));
    }
}

public class SeasonsPlanTests
{
    /// <summary>
    /// The instant is built in UTC and converted to local time, so each test names one moment
    /// whatever the machine's zone.
    /// </summary>
    static DateTime Utc(int y, int m, int d, int h) => new DateTime(y, m, d, h, 0, 0, DateTimeKind.Utc).ToLocalTime();

    [Fact]
    public void PlansTheSeasonHolidaysAndSky()
    {
        // Noon in New York, three days after Christmas: the 28th or 29th wherever the machine is.
        var plan = SeasonsCalendar.Plan(new SeasonsSettings(), Utc(2024, 12, 28, 17));
        Assert.Equal("winter", plan.Season);
        Assert.Equal(new[] { "hanukkah", "kwanzaa" }, plan.Holidays);
        Assert.Equal("day", plan.Sky);
        // At local noon SunAt sits near the middle of daylight, and the signature joins season,
        // comma-separated holidays and sky with bars.
        Assert.InRange(plan.SunAt, 0.4, 0.6);
        Assert.InRange(plan.Moon, 0.9, 0.96);
        Assert.Equal("winter|hanukkah,kwanzaa|day", plan.Signature);
    }

    [Theory]
    [InlineData("diwali", "summer", "diwali")]
    [InlineData("autumn", "autumn", "")]
    [InlineData("groundhog-day", "summer", "")]
    public void ModeOneShowsTheChosenTheme(string one, string season, string holidays)
    {
        // A holiday id adds that holiday to the natural summer, and a season id replaces the
        // season with no holidays. An unknown id falls back to summer with none.
        var s = SeasonsSettings.Parse($$"""{"mode":"one","one":"{{one}}"}""");
        var plan = SeasonsCalendar.Plan(s, Utc(2024, 7, 4, 16));
        Assert.Equal((season, holidays), (plan.Season, string.Join(",", plan.Holidays)));
    }

    [Fact]
    public void ModeRotateStepsThroughTheSwitchedOnThemes()
    {
        var s = new SeasonsSettings { Mode = "rotate" };
        foreach (var e in SeasonsCalendar.Entries) s.Items[e.Id] = new SeasonItem { On = e.Id is "winter" or "holi" };
        var at = Utc(2024, 7, 4, 16);
        // Only winter and holi are on, so July shows winter. Steps one rotation period apart
        // alternate between winter alone and winter with holi. [..^4] cuts the four characters of
        // "|day", so every step must fall in daylight.
        var seen = new[] { 0, 1, 2, 3 }.Select(i => SeasonsCalendar.Plan(s, at.AddMinutes(i * SeasonsCalendar.RotateMinutes)).Signature[..^4]).ToArray();
        Assert.Equal(new[] { "winter|", "winter|holi" }, seen.Distinct().Order());
        Assert.NotEqual(seen[0], seen[1]);
        Assert.Equal(seen[0], seen[2]);
    }

    [Fact]
    public void ATypedWindowOutranksTheBuiltInDating()
    {
        // A typed window beats the built-in dating: christmas moves into July and is off on its
        // usual day. The summer window wraps the year end, so mid-January is summer.
        var s = SeasonsSettings.Parse("""{"items":{"christmas":{"from":"07-01","to":"07-10"},"summer":{"from":"11-15","to":"01-15"}}}""");
        Assert.True(SeasonsCalendar.InRange(s, "christmas", new DateOnly(2024, 7, 5)));
        Assert.False(SeasonsCalendar.InRange(s, "christmas", new DateOnly(2024, 12, 25)));
        Assert.Equal("summer", SeasonsCalendar.Season(s, new DateOnly(2025, 1, 10)));
        Assert.Equal(new[] { "christmas" }, SeasonsCalendar.ActiveHolidays(s, new DateOnly(2024, 7, 5)));
    }

    [Fact]
    public void TheSeasonFollowsTheHemisphereAndSkipsSeasonsSwitchedOff()
    {
        var july = new DateOnly(2024, 7, 4);
        Assert.Equal("summer", SeasonsCalendar.NaturalSeason(july, false));
        Assert.Equal("winter", SeasonsCalendar.NaturalSeason(july, true));
        Assert.Equal("spring", SeasonsCalendar.NaturalSeason(new DateOnly(2024, 3, 20), false));
        // In the north spring starts on the 20th of March, and the day before is still winter.
        Assert.Equal("winter", SeasonsCalendar.NaturalSeason(new DateOnly(2024, 3, 19), false));
        var s = SeasonsSettings.Parse("""{"place":"Sydney","items":{"winter":{"on":false},"autumn":{"on":false}}}""");
        // Sydney makes July winter, but winter and autumn are off. Season steps back past autumn
        // to summer, not forward to spring, while InRange for winter still holds.
        Assert.Equal("summer", SeasonsCalendar.Season(s, july));
        Assert.True(SeasonsCalendar.InRange(s, "winter", july));
    }

    [Theory]
    [InlineData(10, "night")]
    [InlineData(12, "dawn")]
    [InlineData(16, "day")]
    [InlineData(22, "dusk")]
    [InlineData(2, "night")]
    public void TheSkyIsReadOnEasternTime(int utcHour, string sky) =>
        Assert.Equal(sky, SeasonsCalendar.Plan(new SeasonsSettings(), Utc(2024, 12, 25, utcHour)).Sky);

    [Fact]
    public void DawnAndDuskSitAroundSunriseAndSunset()
    {
        var (rise, set) = SeasonsCalendar.SunTimes(41, 360);
        // Rise and set add to 24, so they sit evenly around noon. The daylight is nine to nine and
        // a half hours at day 360 and about fifteen at day 172.
        Assert.Equal(24, rise + set, 6);
        Assert.InRange(set - rise, 9, 9.5);
        Assert.InRange(SeasonsCalendar.SunTimes(41, 172).Set - SeasonsCalendar.SunTimes(41, 172).Rise, 14.5, 15.5);
        var s = new SeasonsSettings();
        // Midnight in New York is 05:00 UTC.
        var sunrise = new DateTime(2024, 12, 25, 5, 0, 0, DateTimeKind.Utc).AddHours(rise);
        // At sunrise the sky is dawn with 0, and at sunset dusk with 1, so the second value runs
        // across daylight. Three hours after sunset it reads night with 3 divided by the night's
        // length.
        Assert.Equal(("dawn", 0.0), SeasonsCalendar.SkyAt(s, sunrise, sunrise));
        Assert.Equal(("dusk", 1.0), SeasonsCalendar.SkyAt(s, sunrise, sunrise.AddHours(set - rise)));
        var (sky, at) = SeasonsCalendar.SkyAt(s, sunrise, sunrise.AddHours(set - rise + 3));
        Assert.Equal("night", sky);
        Assert.Equal(3 / (24 - (set - rise)), at, 6);
        Assert.Equal(0, SeasonsCalendar.MoonAge(new DateTime(2000, 1, 6, 18, 14, 0, DateTimeKind.Utc)), 6);
    }
}
