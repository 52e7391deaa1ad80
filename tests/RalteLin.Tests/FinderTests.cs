/*
 * Tests three helpers against synthetic input. EndFinder loads a one-stump tree model written to a
 * temp folder and scores rows fed one at a time through a state from NewState. LagFinder matches
 * words from an ahead feed and a behind feed to find the shift between them, and LagClaim decides
 * when that shift has held long enough. LookAheadPlan turns per-second scores and cover flags into
 * covers with a pulled-back start and an end reason.
 */
namespace RalteLin.Tests;

public class EndFinderTests : IDisposable
{
    static readonly string[] Readings = { "level", "since_black", "motion" };
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder, which Dispose
    /// removes with its contents.
    /// </summary>
    readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    // One stump on feature f: -2 at or below thr, +2 above. Features per offset are level,
    // since_black (clipped at 10) and the time offset; offset 0 comes second.
    string Model(int f, double thr, string use = "\"level\",\"since_black\"")
    {
        var path = Path.Combine(_dir, "end.json");
        // With two readings plus the time offset there are three features per offset, indices 0 to
        // 8. Offset 0 takes 3 to 5, so feature 3 is its level and 4 its since_black, and the one
        // delta feature follows at index 9.
        File.WriteAllText(path, $$"""
            {"use":[{{use}}],"offsets":[-1,0,1],"delta":["level"],"clip":10,"baseline":0,"min":0.7,"trained":12,
             "trees":[{"f":[{{f}},0,0],"thr":[{{thr}},0,0],"l":[1,0,0],"r":[2,0,0],"leaf":[0,1,1],"v":[0,-2,2]}]}
            """);
        return path;
    }

    /// <summary>
    /// Feeds rows half a second apart through one fresh state and gathers the scores each Look
    /// returns. A call may return none, or scores for earlier rows, each tagged with that row's own
    /// time.
    /// </summary>
    static List<(double At, double Score)> Feed(EndFinder finder, int rows, Func<int, double[]> reading)
    {
        var state = finder.NewState();
        var scores = new List<(double At, double Score)>();
        for (var i = 0; i < rows; i++) scores.AddRange(finder.Look(state, i * 0.5, reading(i)));
        return scores;
    }

    [Fact]
    public void ScoresRowsOnceEnoughLieAhead()
    {
        var finder = EndFinder.Load(Model(3, 0.5), Readings)!;
        Assert.Equal(0.7, finder.Min);
        Assert.Equal(12, finder.Trained);
        var state = finder.NewState();
        for (var i = 0; i < 5; i++) Assert.Empty(finder.Look(state, i, new[] { 0.0, 0, 0 }));
        // Row 0 is scored only when the sixth row arrives, so each row waits for five rows after
        // it. Its level 0 is not above 0.5, so it takes the -2 leaf: 1/(1+e^2), about 0.12.
        Assert.Equal(new[] { (0.0, 1 / (1 + Math.Exp(2))) }, finder.Look(state, 5, new[] { 1.0, 0, 0 }));

        var scores = Feed(finder, 12, i => new[] { i < 3 ? 0.0 : 1, 0, 0 });
        // 12 rows, less the last five still waiting, give 7 scores. Rows from 3 have level 1 and
        // take the +2 leaf, about 0.88, and row 3 is at 3 × 0.5 = 1.5.
        Assert.Equal(7, scores.Count);
        Assert.Equal(new[] { false, false, false, true, true, true, true }, scores.Select(s => s.Score > 0.5));
        Assert.Equal(1.5, scores[3].At);
    }

    [Fact]
    public void ClipsSinceReadingsAndReadsTheDelta()
    {
        var clipped = EndFinder.Load(Model(4, 10), Readings)!;
        // since_black 50 is clipped to 10, which is not above the threshold 10, so every row stays
        // on the -2 leaf.
        Assert.All(Feed(clipped, 10, _ => new[] { 0.0, 50, 0 }), s => Assert.True(s.Score < 0.5));
        // The delta is the mean of the next five rows less the mean of the five before.
        var delta = EndFinder.Load(Model(9, 0.5), Readings)!;
        // With the step at row 8: row 4 gets 2/5 − 0 = 0.4 and stays low, row 5 gets 3/5 − 0 =
        // 0.6, and row 10 gets 1 − 2/5 = 0.6. So rows 5 to 10 score high, and rows 11 to 15 are
        // never scored within 16 rows.
        var scores = Feed(delta, 16, i => new[] { i < 8 ? 0.0 : 1, 0, 0 });
        Assert.Equal(Enumerable.Range(5, 6), scores.Select((s, i) => (s, i)).Where(x => x.s.Score > 0.5).Select(x => x.i));
    }

    [Fact]
    public void AnUnknownReadingOrAMissingFileGivesNoFinder()
    {
        // A use list naming volume, which is not among the readings passed in, makes Load return
        // null, as does a missing file.
        Assert.Null(EndFinder.Load(Model(0, 0, "\"level\",\"volume\""), Readings));
        Assert.Null(EndFinder.Load(Path.Combine(_dir, "absent.json"), Readings));
    }
}

public class LagTests
{
    // Random words at one per hop; the behind feed hears word k at hop k + 30, 1.5 s late.
    static LagFinder Feeds(int behind, Func<int, uint> word)
    {
        var finder = new LagFinder();
        // The ahead feed gets all 600 words and the behind feed only the first behind of them,
        // each 30 hops later.
        for (var k = 0; k < 600; k++) finder.Ahead(k * LagFinder.Hop, new[] { word(k) });
        for (var k = 0; k < behind; k++) finder.Behind((k + 30) * LagFinder.Hop, new[] { word(k) });
        return finder;
    }

    /// <summary>
    /// Gives each index a fixed word: Random seeded with k, its first value multiplied in uint
    /// arithmetic, which wraps under the default unchecked context.
    /// </summary>
    static uint Word(int k) => (uint)new Random(k).Next() * 2654435761u;

    [Fact]
    public void FindsTheShiftBetweenTwoFeeds()
    {
        var found = Feeds(300, Word).Find(0, 3);
        Assert.NotNull(found);
        // Every behind word matches exactly, so the residual is 0 to three places and the lag
        // equals the built-in shift within 0.03.
        Assert.Equal(1.5, found.Value.Lag, 0.03);
        Assert.Equal(0, found.Value.Residual, 3);
    }

    [Fact]
    public void TooFewOrTooAlikeWordsOrNoAheadFeedGiveNoShift()
    {
        // 199 behind words give no shift, while 300 do.
        Assert.Null(Feeds(199, Word).Find(0, 3));
        // Sixty distinct words are fewer than a quarter of the three hundred behind.
        Assert.Null(Feeds(300, k => Word((int)(Word(k) % 60))).Find(0, 3));
        var reset = Feeds(300, Word);
        // Once the ahead feed is cleared there is nothing to match the behind words against.
        reset.ResetAhead();
        Assert.Null(reset.Find(0, 3));
    }

    [Fact]
    public void WordsSentInBatchesLandAtTheirOwnHops()
    {
        var finder = new LagFinder();
        // Each batch of ten is stamped with the hop of its last word, k; the same 1.5 lag is found
        // as with one word per call.
        for (var k = 9; k < 600; k += 10) finder.Ahead(k * LagFinder.Hop, Enumerable.Range(k - 9, 10).Select(Word).ToArray());
        for (var k = 9; k < 300; k += 10) finder.Behind((k + 30) * LagFinder.Hop, Enumerable.Range(k - 9, 10).Select(Word).ToArray());
        Assert.Equal(1.5, finder.Find(0, 3)!.Value.Lag, 0.03);
    }

    [Fact]
    public void ALagIsBelievedOnceItHasHeld()
    {
        var claim = new LagClaim();
        // The first estimate only starts the claim. 1.4 lies close enough to 1.0 to carry it on,
        // and 0.8 at 60, sixty after the start, confirms it.
        Assert.False(claim.Jump(1.0, 0));
        Assert.False(claim.Jump(1.4, 59));
        Assert.True(claim.Jump(0.8, 60));
    }

    [Fact]
    public void AStrayEstimateOrADropRestartsTheClaim()
    {
        var claim = new LagClaim();
        claim.Jump(1.0, 0);
        // 2.0 is too far from 1.0 and restarts the claim at 10, so it holds first at 70. After
        // Drop, a new claim starting at 200 holds at 260.
        Assert.False(claim.Jump(2.0, 10));
        Assert.False(claim.Jump(2.0, 69));
        Assert.True(claim.Jump(2.0, 70));
        claim.Drop();
        Assert.False(claim.Jump(2.0, 200));
        Assert.True(claim.Jump(2.0, 260));
    }
}

public class LookAheadPlanTests
{
    // Looks each second to 100; covered from 40 until lifted at 70, high scores just before.
    static LookAheadPlan Plan(double lift = 70, bool sure = false, double black = double.NaN)
    {
        var plan = new LookAheadPlan();
        for (var t = 0; t <= 100; t++)
        {
            var covered = t >= 40 && t < lift;
            // Seconds 37 to 39 score 0.8 and the rest 0.1; sure is set only on covered seconds,
            // and only second 66 carries a black value, NaN meaning none.
            plan.Look(t, t is >= 37 and < 40 ? 0.8 : 0.1, covered, sure && covered, t == 66 ? black : double.NaN);
        }
        return plan;
    }

    [Fact]
    public void PlansTheCoverPulledBackByTheScoresBeforeIt()
    {
        var plan = Plan();
        // The high scores pull the start back from 40 to 37, so 37.5 is covered and 36.5 is not.
        // The lift at 70 is already uncovered, and the returned Cover keeps both the raw span 40
        // to 70 and the pulled-back start 37.
        Assert.True(plan.CoverAt(37.5, 100));
        Assert.False(plan.CoverAt(36.5, 100));
        Assert.False(plan.CoverAt(70, 100));
        Assert.Equal(new LookAheadPlan.Cover(40, 70, 37, 70, ""), plan.LastLifted(100, 100));
    }

    [Fact]
    public void PullsBackOnlyAsFarAsIsInHand()
    {
        var plan = Plan();
        // A first argument of 1 lets From move back only to 39. A second argument of 60 falls
        // before the lift at 70, so there is no lifted cover yet.
        Assert.Equal(39, plan.LastLifted(1, 100)!.Value.From);
        Assert.True(plan.CoverAt(69, 75));
        Assert.Null(plan.LastLifted(100, 60));
    }

    [Fact]
    public void AShortUnconfirmedCoverIsDropped()
    {
        // A ten-second cover without sure flags is dropped, while the same cover marked sure is
        // kept and ends at 50. The thirty-second default cover is kept unsure, so the cutoff lies
        // between.
        Assert.Null(Plan(lift: 50).LastLifted(100, 100));
        Assert.Equal(50, Plan(lift: 50, sure: true).LastLifted(100, 100)!.Value.To);
    }

    [Fact]
    public void ABlackFrameEndsTheCoverEarly()
    {
        // A black value of 65 at second 66 ends the cover there with reason black, while 52 leaves
        // the end at 70. A cover marked sure ignores the black frame.
        Assert.Equal((66.0, "black"), End(Plan(black: 65)));
        Assert.Equal((70.0, ""), End(Plan(black: 52)));
        Assert.Equal((70.0, ""), End(Plan(sure: true, black: 65)));
    }

    [Fact]
    public void TheEndFinderEndsTheCoverEarly()
    {
        var plan = Plan();
        plan.EndMin = 0.8;
        // With EndMin at 0.8, back scores of 0.9 from second 63 end the cover at 64 with reason
        // finder; setting EndMin to NaN turns this off.
        for (var t = 55; t <= 70; t++) plan.Back(t, t >= 63 ? 0.9 : 0.2);
        Assert.Equal((64.0, "finder"), End(plan));
        plan.EndMin = double.NaN;
        Assert.Equal((70.0, ""), End(plan));
    }

    static (double, string) End(LookAheadPlan plan)
    {
        var cover = plan.LastLifted(100, 100)!.Value;
        return (cover.To, cover.End);
    }
}
