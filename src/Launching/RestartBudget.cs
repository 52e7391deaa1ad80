using System;
using System.Collections.Generic;

namespace RalteLin.Launching;

/// <summary>The hourly restart budget: how many crashes may earn an automatic
/// relaunch inside one window. Once the budget is spent, no further automatic
/// relaunch is granted until older entries fall out of the window.</summary>
public sealed class RestartBudget(int max = 3, TimeSpan? window = null)
{
    public int Max { get; } = max;
    public TimeSpan Window { get; } = window ?? TimeSpan.FromHours(1);
    readonly List<DateTime> _used = new();

    public bool TryTake(DateTime now)
    {
        // An entry exactly Window old has expired. With Max 3, crashes at 0:00, 0:10 and 0:20
        // refuse a fourth at 0:30, and one at 1:00 is granted.
        _used.RemoveAll(t => now - t >= Window);
        // A Max of zero or below never grants a relaunch.
        if (_used.Count >= Max) return false;
        _used.Add(now);
        return true;
    }
}
