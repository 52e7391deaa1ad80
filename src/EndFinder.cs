/*
 * Scores timed rows of readings with a tree ensemble loaded from JSON and reports a probability
 * for each row once enough later rows exist. Load maps the model's reading names onto the break
 * model's list. A caller takes a State from NewState and feeds rows in time order through Look,
 * which queues each row, scores rows that now have enough neighbours and trims old ones. Score
 * builds each row's features from nearby rows and walks every tree.
 */
using System.Text.Json;

namespace RalteLin;

public sealed class EndFinder
{
    private readonly int[] _use;
    private readonly bool[] _since;
    private readonly int[] _offsets;
    private readonly int[] _delta;
    private readonly double _clip;
    private readonly double _base;
    private readonly Tree[] _trees;
    private readonly int _ahead;
    private readonly int _behind;

    public double Min { get; }
    public int Trained { get; }

    private EndFinder(JsonElement r, IReadOnlyList<string> readings)
    {
        var use = r.GetProperty("use").EnumerateArray().Select(x => x.GetString()!).ToArray();
        int ReadingIndex(string n)
        {
            for (var i = 0; i < readings.Count; i++) if (readings[i] == n) return i;
            throw new InvalidDataException($"the end finder names a reading the break model does not have: {n}");
        }
        _use = use.Select(ReadingIndex).ToArray();
        // Readings whose name starts with since_ are capped at _clip when features are built.
        _since = use.Select(n => n.StartsWith("since_", StringComparison.Ordinal)).ToArray();
        _offsets = r.GetProperty("offsets").EnumerateArray().Select(x => x.GetInt32()).ToArray();
        _delta = r.GetProperty("delta").EnumerateArray().Select(x => ReadingIndex(x.GetString()!)).ToArray();
        _clip = r.GetProperty("clip").GetDouble();
        _base = r.GetProperty("baseline").GetDouble();
        Min = r.GetProperty("min").GetDouble();
        Trained = r.TryGetProperty("trained", out var t) ? t.GetInt32() : 0;
        _trees = r.GetProperty("trees").EnumerateArray().Select(t => new Tree(
            t.GetProperty("f").EnumerateArray().Select(x => x.GetInt32()).ToArray(),
            t.GetProperty("thr").EnumerateArray().Select(x => x.GetDouble()).ToArray(),
            t.GetProperty("l").EnumerateArray().Select(x => x.GetInt32()).ToArray(),
            t.GetProperty("r").EnumerateArray().Select(x => x.GetInt32()).ToArray(),
            t.GetProperty("leaf").EnumerateArray().Select(x => x.GetInt32() != 0).ToArray(),
            t.GetProperty("v").EnumerateArray().Select(x => x.GetDouble()).ToArray())).ToArray();
        // Rows needed after and before a scored row; at least 5, because the delta features read
        // five rows each way.
        _ahead = Math.Max(5, _offsets.Max());
        _behind = Math.Max(5, -_offsets.Min());
    }

    public static EndFinder? Load(string path, IReadOnlyList<string> readings)
    {
        // Any failure yields null, including an unreadable file, bad JSON, a missing property or a
        // reading name not in readings.
        try
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(path));
            return new EndFinder(doc.RootElement, readings);
        }
        catch { return null; }
    }

    public State NewState() => new();

    public List<(double At, double Score)> Look(State s, double t, double[] readings)
    {
        var q = new double[readings.Length];
        for (var i = 0; i < q.Length; i++) q[i] = Math.Round(readings[i], 3, MidpointRounding.AwayFromZero);
        s.Rows.Add((Math.Round(t, 3, MidpointRounding.AwayFromZero), q));
        var played = new List<(double, double)>();
        // A row is scored only once _ahead later rows exist, so scores trail the input by that
        // many rows.
        while (s.Next + _ahead < s.Rows.Count)
        {
            played.Add((s.Rows[s.Next].Item1, Score(s, s.Next)));
            s.Next++;
        }
        // Trimming waits until more than 64 rows are spare, then keeps _behind+1 rows before Next;
        // with _behind 5 and Next 75, drop is 69 and Next becomes 6.
        var drop = s.Next - _behind - 1;
        if (drop > 64) { s.Rows.RemoveRange(0, drop); s.Next -= drop; s.First = false; }
        return played;
    }

    private double Score(State s, int i)
    {
        var rows = s.Rows;
        var n = rows.Count;
        // Each offset contributes one value per used reading plus a time gap; three offsets, four
        // readings and two delta channels give 3*5+2 = 17 features.
        var x = new double[_offsets.Length * (_use.Length + 1) + _delta.Length];
        var o = 0;
        foreach (var j in _offsets)
        {
            // Offsets that run past either end of the window reuse the first or last row.
            var c = Math.Clamp(i + j, 0, n - 1);
            var r = rows[c].Item2;
            for (var k = 0; k < _use.Length; k++)
                x[o++] = _since[k] ? Math.Min(r[_use[k]], _clip) : r[_use[k]];
            x[o++] = rows[c].Item1 - rows[i].Item1;
        }
        foreach (var ch in _delta)
        {
            var a = 0.0;
            for (var j = i + 1; j <= i + 5 && j < n; j++) a += rows[j].Item2[ch];
            var b = 0.0;
            for (var j = Math.Max(0, i - 5); j < i; j++) b += rows[j].Item2[ch];
            // Both sums are divided by 5 even when fewer than five rows exist near the ends.
            x[o++] = a / 5 - b / 5;
        }
        var m = _base;
        foreach (var t in _trees)
        {
            var node = 0;
            while (!t.Leaf[node])
                node = x[t.F[node]] <= t.Thr[node] ? t.L[node] : t.R[node];
            m += t.V[node];
        }
        // The logistic of baseline plus leaf values keeps the score strictly between 0 and 1.
        return 1 / (1 + Math.Exp(-m));
    }

    private sealed record Tree(int[] F, double[] Thr, int[] L, int[] R, bool[] Leaf, double[] V);

    public sealed class State
    {
        internal int Next;
        internal readonly List<(double At, double[] Readings)> Rows = new();
        internal bool First = true;
    }
}
