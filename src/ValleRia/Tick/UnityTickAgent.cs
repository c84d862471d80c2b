/*
 * Drives tick listeners from Unity's frame loop. Start creates a persistent GameObject whose
 * UnityTickComponent calls OnUpdate every frame, and OnUpdate sends the real time that has passed
 * since the previous frame.
 */
using UnityEngine;

namespace ValleRia.Tick
{
	public class UnityTickAgent : AbstractTickAgent, IUnityTickAgent
	{
		private UnityTickComponent m_tickComponent;
		private float m_lastTimeStamp;
		private bool m_hasSendFirst;

		public UnityTickAgent()
			: base()
		{
			Start();
		}

		public override void Start()
		{
			// Returns early if already started, so a later Start after the constructor's call
			// creates no second GameObject.
			if(m_tickComponent != null)
				return;

			GameObject go = new GameObject("UnityTickAgent");
			m_tickComponent = go.AddComponent<UnityTickComponent>();
			// Keeps ticking across scene loads.
			Object.DontDestroyOnLoad(go);
			m_tickComponent.m_tickAgent = this;
			m_lastTimeStamp = Time.realtimeSinceStartup;
			m_hasSendFirst = false;
		}

		public override void Stop()
		{
			Object.Destroy(m_tickComponent.gameObject);
			m_tickComponent = null;
		}

		public void OnUpdate()
		{
			// The first update sends 0 instead of the time since Start.
			if(m_hasSendFirst == false)
			{
				m_hasSendFirst = true;
				SendTick(0.0f);
				m_lastTimeStamp = Time.realtimeSinceStartup;
			}
			else
			{
				float dt = Time.realtimeSinceStartup - m_lastTimeStamp;
				m_lastTimeStamp = Time.realtimeSinceStartup;
				SendTick(dt);
			}
		}
	}
}
