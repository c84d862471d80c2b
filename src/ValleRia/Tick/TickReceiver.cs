/*
 * Adapts a delegate that takes a float to ITickListener, passing each Tick's delta value straight
 * to that callback.
 */
using System;


using ValleRia.Utils;


namespace ValleRia.Tick
{

	public class TickReceiver : ITickListener
	{
		
		private System.Action<float>  m_callback;

		public TickReceiver(System.Action<float>  _callback)
		{
			m_callback = _callback;
		}
			
		public void Tick(float _dt)
		{
			m_callback.Invoke(_dt);
		}

	}

}
