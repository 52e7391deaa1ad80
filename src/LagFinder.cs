using System.Numerics;

namespace RalteLin;

/// <summary>
/// Works out the shift between two feeds of the same audio by sliding the fingerprint words of
/// the one past those of the other and taking the shift where the fewest bits differ.
/// </summary>
public sealed class LagFinder
{
    /// <summary>How often the words arrive.</summary>
    public const double Hop = 0.05;
    private const int AheadKept = 2400;
    private const int BehindKept = 400;

    private readonly Dictionary<long, uint> _ahead = new();
    private readonly Queue<long> _aheadOrder = new();
    private readonly List<(double At, uint Bits)> _behind = new();

    private static long Slot(double t) => (long)Math.Round(t / Hop);

    public void Ahead(double t, IReadOnlyList<uint> words)
    {
        for (var i = 0; i < words.Count; i++)
        {
            var s = Slot(t - (words.Count - 1 - i) * Hop);
            if (_ahead.TryAdd(s, words[i])) _aheadOrder.Enqueue(s); else _ahead[s] = words[i];
        }
        while (_aheadOrder.Count > AheadKept) _ahead.Remove(_aheadOrder.Dequeue());
    }

    public void Behind(double t, IReadOnlyList<uint> words)
    {
        for (var i = 0; i < words.Count; i++) _behind.Add((t - (words.Count - 1 - i) * Hop, words[i]));
        if (_behind.Count > BehindKept) _behind.RemoveRange(0, _behind.Count - BehindKept);
    }

    public void Reset() { ResetAhead(); ResetBehind(); }

    public void ResetAhead() { _ahead.Clear(); _aheadOrder.Clear(); }

    public void ResetBehind() => _behind.Clear();

    /// <summary>
    /// The shift and the share of bits that differ at it, if there is one worth having.
    /// </summary>
    public (double Lag, double Residual)? Find(double min, double max)
    {
        if (_behind.Count < 200) return null;
        // Too few distinct words give no shift worth trusting.
        var held = new HashSet<uint>();
        foreach (var b in _behind) held.Add(b.Bits);
        if (held.Count < _behind.Count / 4) return null;
        var from = (int)Math.Floor(min / Hop);
        var upto = (int)Math.Ceiling(max / Hop);
        var dist = new double[upto - from + 1];
        int best = -1;
        for (var seek = from; seek <= upto; seek += 1)
        {
            long differing = 0;
            var hits = 0;
            foreach (var (at, bits) in _behind)
            {
                if (_ahead.TryGetValue(Slot(at) - seek, out var heard))
                {
                    differing += BitOperations.PopCount(heard ^ bits);
                    hits++;
                }
            }
            dist[seek - from] = hits >= 150 ? differing / (32d * hits) : 1;
            if (dist[seek - from] < 1 && (best < 0 || dist[seek - from] < dist[best])) best = seek - from;
        }
        if (best < 0 || dist[best] > 0.42) return null;
        // The best shift has to stand clear of any other shift further than ten steps away.
        double rival = 1;
        for (var i = 0; i < dist.Length; i++)
            if (Math.Abs(i - best) > 10 && dist[i] < rival) rival = dist[i];
        if (rival - dist[best] < 0.06) return null;
        var lag = (best + from) * Hop;
        if (best > 0 && best < dist.Length - 1)
        {
            var left = dist[best - 1] - dist[best];
            var right = dist[best + 1] - dist[best];
            if (left > 0 && right > 0) lag += 0.025 * (left - right) / (left + right);
        }
        return (lag, dist[best]);
    }
}
