/*
 * Holds a word list and a MatchState exactly as passed to the constructor, exposing both through
 * read-only properties.
 */
using System.Collections.Generic;
using static MatchingEndsLevelParams;

public class MatchingEndsGameLevel
{
    public MatchingEndsGameLevel(IList<string> _words, MatchState _match)
    {
        m_words = _words;
        m_match = _match;
    }

    private IList<string> m_words;
    public IList<string> Words { get { return m_words; } }

    private MatchState m_match;
    public MatchState MatchState { get { return m_match; } }
}
