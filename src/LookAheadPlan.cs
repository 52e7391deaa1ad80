namespace RalteLin;

/// <summary>
/// Keeps what was seen of the timeline and works out the stretches to cover and where each ends.
/// </summary>
public sealed class LookAheadPlan
{
    /// <summary>The score a look before a cover needs to pull the cover's start back.</summary>
    public const double Rise = 0.5;

    /// <summary>How long a lifted, unconfirmed cover must have lasted to count.</summary>
    public const double MinCover = 15;

    /// <summary>How far back looks are kept.</summary>
    public const double Keep = 240;

    /// <summary>How far before a lift an earlier end is searched for.</summary>
    public const double EndSearch = 10;

    /// <summary>How long after an earlier end the cover is held.</summary>
    public const double EndPad = 1;

    private readonly List<(double At, double Played, bool Covered, bool Confirmed)> _looks = new();
    private readonly List<double> _blacks = new();
    private readonly List<(double At, double Q)> _back = new();

    /// <summary>The least end finder score that ends a cover early; none while not a number.</summary>
    public double EndMin { get; set; } = double.NaN;

    /// <summary>Takes in an end finder score.</summary>
    public void Back(double t, double q)
    {
        if (_back.Count > 0 && t <= _back[^1].At) return;
        _back.Add((t, q));
        while (_back.Count > 0 && t - _back[0].At > Keep) _back.RemoveAt(0);
    }

    /// <summary>When the last look was taken.</summary>
    public double LastLook => _looks.Count > 0 ? _looks[^1].At : -1e9;

    public int Count => _looks.Count;

    /// <summary>Takes down a look at the timeline.</summary>
    public void Look(double t, double p, bool covered, bool sure = false, double blackAt = double.NaN)
    {
        if (_looks.Count > 0 && t <= _looks[^1].At) return;
        if (!double.IsNaN(blackAt) && t - blackAt < 30 && (_blacks.Count == 0 || blackAt - _blacks[^1] > 0.6)) _blacks.Add(blackAt);
        while (_blacks.Count > 0 && t - _blacks[0] > Keep) _blacks.RemoveAt(0);
        _looks.Add((t, sure && covered ? 1 : p, covered, sure && covered));
        var n = 0;
        while (n < _looks.Count && t - _looks[n].At > Keep) n++;
        while (n > 0 && _looks[n].Covered && _looks[n - 1].Covered) n--;
        if (n > 0) _looks.RemoveRange(0, n);
    }

    public void Reset() { _looks.Clear(); _blacks.Clear(); _back.Clear(); }

    /// <summary>Says whether the moment <paramref name="tau"/> falls inside a cover.</summary>
    public bool CoverAt(double tau, double now)
    {
        foreach (var k in Placed(Math.Max(0, now - tau), now))
            if (tau >= k.From && tau < k.To) return true;
        return false;
    }

    /// <summary>The last cover that has ended.</summary>
    public Cover? LastLifted(double inHand, double now)
    {
        Cover? last = null;
        foreach (var c in Placed(Math.Max(0, inHand), now)) if (c.End != "open") last = c;
        return last;
    }

    private IEnumerable<Cover> Placed(double inHand, double now)
    {
        var i = 0;
        while (i < _looks.Count)
        {
            if (!_looks[i].Covered) { i++; continue; }
            var first = i;
            var j = i;
            var sure = false;
            for (; j < _looks.Count && _looks[j].Covered; j++) sure |= _looks[j].Confirmed;
            var lifted = j < _looks.Count;
            var called = _looks[first].At;
            var liftedAt = lifted ? _looks[j].At : double.PositiveInfinity;
            i = j;
            if (called > now) yield break;
            if (lifted && liftedAt > now) { lifted = false; liftedAt = double.PositiveInfinity; }
            if (lifted && !sure && liftedAt - called < MinCover) continue;
            var from = called;
            for (var k = first - 1; k >= 0 && _looks[k].At >= called - inHand && _looks[k].Played > Rise; k--)
                from = _looks[k].At;
            var to = liftedAt;
            var end = lifted ? "" : "open";
            if (lifted && !sure)
            {
                var reach = Math.Min(EndSearch, inHand);
                foreach (var b in _blacks)
                {
                    if (b >= liftedAt - reach && b < liftedAt && b > called + MinCover)
                    {
                        if (b + EndPad < liftedAt) { to = b + EndPad; end = "black"; }
                        break;
                    }
                }
                if (to == liftedAt && !double.IsNaN(EndMin) && _back.Count > 0 && _back[^1].At >= _looks[j - 1].At)
                {
                    var found = double.NaN;
                    for (var k = _back.Count - 1; k >= 0; k--)
                    {
                        var (at, q) = _back[k];
                        if (at >= liftedAt) continue;
                        if (at < liftedAt - reach || at <= called + MinCover || q < EndMin) break;
                        found = at;
                    }
                    if (!double.IsNaN(found) && found + EndPad < liftedAt) { to = found + EndPad; end = "finder"; }
                }
            }
            yield return new Cover(called, liftedAt, from, to, end);
        }
    }

    /// <summary>A stretch to cover: when it was called and lifted, what it covers and how it ended.</summary>
    public readonly record struct Cover(double Called, double Lifted, double From, double To, string End);
}
