/*
 * A game-over policy that takes model events, talks through events and requests, and needs
 * explicit Destroy.
 */
using UnityEngine;
using ZENLALIA.Events;
using ValleRia.Events;

namespace ZENLALIA 
{
	public interface IGameOverPolicy : IEventTwoWayComm, IPolicyRelatedRequestHandler
	{
		void HandleModelEvent( ModelEvent _event );
		void Destroy();
	}
}
