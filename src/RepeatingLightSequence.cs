/*
 * Reruns a wrapped sequence on the same lights each time that sequence reports it is over, and
 * counts the completed cycles. It finishes after a set number of cycles, or never if no limit is
 * set.
 */
using UnityEngine;

using ValleRia.Events;

public class RepeatingLightSequence : AbstractSequenceWrapper
{
	private int m_maxCycles;
	private int m_count;
	
	public RepeatingLightSequence( ILightSequence _internalSequence, int _maxCycles ) : base( _internalSequence )
	{
		m_maxCycles = _maxCycles;
	}
	
	public RepeatingLightSequence( ILightSequence _internalSequence ) : this( _internalSequence, -1 )
	{ }
	
	protected override void RunCustom()
	{
		ExecuteInternal();
	}
	
	protected int Count
	{
		get { return m_count; }
	}
	
	private void ExecuteInternal()
	{
		InternalSequence.Run( GetLights() );
	}

	protected override void HandleInternalSequenceOver ()
	{
		m_count++;
		// A limit of zero or below, such as the -1 default, reruns forever. With a limit of 3, the
		// third completion raises the count to 3 and finishes.
		if( m_maxCycles > 0 )
		{
			if( m_count >= m_maxCycles )
			{
				Finish();
			}
			else
			{
				ExecuteInternal();
			}
		}
		else
		{
			ExecuteInternal();
		}
	}

	public override string ToString ()
	{
		return string.Format ("[RepeatingLightSequence MaxCycles: {0}, CurrentCycle: {1}]", m_maxCycles, m_count );
	}
}
