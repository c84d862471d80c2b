/*
 * Wraps a sequence but adds nothing of its own when run, because its RunCustom is empty.
 */
using UnityEngine;

public class TimeoutSequenceWrapper : AbstractSequenceWrapper
{
	public TimeoutSequenceWrapper( ILightSequence _internalSequence ) : base( _internalSequence )
	{ }

	protected override void RunCustom ()
	{
	}
}
