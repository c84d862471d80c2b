/*
 * Runs child sequences one after another on the same lights. It subscribes to each child before
 * starting it, and a LightSequenceOver event from the running child starts the next one. The last
 * child's completion finishes the whole sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using ValleRia.Events;

public class SequencialLightSequence : AbstractLightSequence, IEventReceiver
{
	private int m_currentIndex;
	private IList<ILightSequence> m_sequences;
	
	public SequencialLightSequence( params ILightSequence[] _sequences )
	{
		m_sequences = _sequences.ToList();
	}
	
	protected override void RunCustom()
	{
		m_currentIndex = 0;
		ExecuteNext();
	}
	
	private void ExecuteNext()
	{
		// With no children it finishes at once, because indexing the empty list would throw.
		if( m_sequences.Count == 0 )
		{
			Finish();
			return;
		}
		
		ILightSequence seq = m_sequences[ m_currentIndex ];
		seq.AddListener( this );
		seq.Run( GetLights() );
	}
	
	private void HandleCompletedSequence()
	{
		// With 3 children, index 2 is the last one, so its completion finishes the sequence
		// instead of advancing.
		if( m_currentIndex < m_sequences.Count - 1 )
		{
			m_currentIndex++;
			ExecuteNext();
			return;
		}
		
		Finish();
	}
	
	public override void Stop()
	{
		foreach( ILightSequence seq in m_sequences )
		{
			seq.Stop();
		}
	}
	
	#region IEventReceiver Interface
	public void notify(Event _event)
	{
		if( _event.type == "LightSequenceOver" )
		{
			HandleCompletedSequence();
		}
	}
	#endregion

	public override string ToString ()
	{
		return string.Format ("[SequencialLightSequence TotalSequences: {0}, CurrentIndex: {1}]", m_sequences.Count, m_currentIndex );
	}
}
