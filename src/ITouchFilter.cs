using System;

/// <summary>
/// Interface for a object that can filter touches based on whether touches are allowed
/// in the current context.
/// </summary>
public interface ITouchFilter
{
    /// <summary>
    /// Instructs the touch filter that touches may be allowed through again.  If there were multiple
    /// calls to <see cref="ITouchFilter.BlockTouches()"/>, touches are only allowed once each of them
    /// has been matched.
    /// </summary>
    void AllowTouches();

    /// <summary>
    /// Instructs the touch filter that touches will no longer be allowed through.
    /// </summary>
    void BlockTouches();

    /// <summary>
    /// Instructs the touch filter that touches will no longer be allowed through, and also that
    /// touches will be automatically allowed to happen again at the time specified by <paramref name="_enableAfter" />.
    /// This effectively gives the effect of locking down all touches for a given period of time.  If other
    /// calls to <see cref="ITouchFilter.AllowTouches" /> happen first, touches are allowed before the specified
    /// time.
    /// </summary>
    /// <param name="_enableAfter">The delay after which the touches will be automatically allowed through.</param>
    void BlockTouches(TimeSpan _enableAfter);

    void Destroy();

    /// <summary>
    /// Gets a value indicating whether touches are allowed.
    /// </summary>
    /// <value><c>true</c> if touches are allowed; otherwise, <c>false</c>.</value>
    bool AreTouchesAllowed
    {
        // Per the docs above, this stays false until every BlockTouches call is matched by
        // AllowTouches or by its timed release. For example, two blocks followed by one allow
        // still reads false. A third block would need a third allow, or that block's delay
        // expiring.
        get;
    }
}
