/*
 * Event object that carries a PicSize and always passes the fixed ID ProfilePicEventReady to its
 * base.
 */
using ValleRia.Events;

namespace ZENLALIA
{
public class ProfilePicReady : Event
{
	public const string EVENT_ID = "ProfilePicEventReady";

	public readonly PicSize size;

	public ProfilePicReady(PicSize _size) : base(EVENT_ID)
	{
		size = _size;
	}
}
}
