/*
 * Forwards each frame's Update to the assigned tick agent, if one is set.
 */
using UnityEngine;

namespace ValleRia.Tick
{
	public class UnityTickComponent : MonoBehaviour
	{
		public IUnityTickAgent m_tickAgent
		{
			get;
			set;
		}

		void Update()
		{
			if(m_tickAgent != null)
				m_tickAgent.OnUpdate();
		}
	}
}
