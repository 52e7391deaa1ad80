namespace RalteLin.Surfaces;

/// <summary>
/// The editor <c>peek</c> session's decisions, pure.
///
/// One still at a time: a peek of another still while one is being peeked
/// waits (never re-owns) until the current one ends.
/// </summary>
public sealed class PeekState
{
    string? _peeking;
    bool _revealed;

    public string? Peeking => _peeking;
    public bool IsPeeking(string id) => _peeking == id;

    /// <summary>Holdless <c>peek</c> enters: false = blocked, another still is peeked.</summary>
    public bool Begin(string id)
    {
        // Beginning again with the same id is allowed, and it clears the reveal so the new peek
        // waits for a fresh frame.
        if (_peeking is not null && _peeking != id) return false; // WAIT — never re-owns
        _peeking = id;
        _revealed = false;
        return true;
    }

    /// <summary>
    /// An End from an id that is not peeking is ignored, so it cannot end another still's session.
    /// </summary>
    public void End(string id) { if (_peeking == id) { _peeking = null; _revealed = false; } }

    /// <summary>A shown frame is the reveal the waiting <c>peek!</c> awaits,
    /// for the peeking still only.</summary>
    public void NoteReveal(string id) { if (_peeking == id) _revealed = true; }

    /// <summary>While a still is peeked, it may only be replaced after the reveal.</summary>
    public bool MayReplaceStill(string id) => _peeking != id || _revealed;
}
