namespace RalteLin;

/// <summary>
/// Holds a lag estimate and says when it has stayed put long enough to be believed.
/// </summary>
public sealed class LagClaim
{
    /// <summary>How long an estimate has to hold before it is believed.</summary>
    public const double Hold = 60;
    /// <summary>How far a new estimate may stray and still count as the same one.</summary>
    public const double Near = 0.5;

    private double _value = double.NaN;
    private double _since;

    /// <summary>Takes this estimate and says whether it is now confirmed.</summary>
    public bool Jump(double value, double now)
    {
        if (double.IsNaN(_value) || Math.Abs(value - _value) > Near)
        {
            _value = value; _since = now;
            return false;
        }
        return now - _since >= Hold;
    }

    public void Drop() => _value = double.NaN;
}
