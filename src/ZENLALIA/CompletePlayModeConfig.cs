/*
 * Holds a read-only set of play options for a session: its mode, whether it is timed, and whether
 * it is insane.
 */
namespace ZENLALIA
{
	public class CompletePlayModeConfig
	{
		public readonly PlaySessionMode sessionMode;
		public readonly bool isTimed;
		public readonly bool isInsane;

		public CompletePlayModeConfig(PlaySessionMode _sessionMode, bool _isTimed, bool _isInsane)
		{
			sessionMode = _sessionMode;
			isTimed = _isTimed;
			isInsane = _isInsane;
		}

		public TimeMode GetTimeMode()
		{
			// The timed flag maps to Timed when true and to Untimed otherwise.
			return isTimed ? TimeMode.Timed : TimeMode.Untimed;
		}
	}
}
