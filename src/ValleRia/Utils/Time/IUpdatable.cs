/*
 * Receives an Update with a TimeSpan delta, unlike the float delta in ITickListener.
 */
using System;

namespace ValleRia.Utils.Time
{
	public interface IUpdatable
	{
		void Update(TimeSpan _dt);
	}
}
