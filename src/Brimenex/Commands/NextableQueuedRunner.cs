using ValleRia.Collections;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Utils;
using System;
using System.Collections.Generic;
namespace Brimenex.Commands
{
	///<summary>
	/// The QueuedRunner implementation, except it exposes the Next function which needs to be manually called to 
	/// make the command processor asynchronously perform the next command on the queue.
	///</summary>
	public class NextableQueuedRunner : QueuedRunner
	{

		public NextableQueuedRunner(IEventDispatcher _ed, PriorityQueue<BasicCommand> _q) : base(_ed, _q)
		{
		}

		public NextableQueuedRunner(IEventDispatcher _ed) : base(_ed)
		{
		}

		~NextableQueuedRunner()
		{
			Logger.Debug("Object will now be destroyed: "+this);
		}

		///<summary>
		/// Makes the command processor asynchronously pop the next command in the queue and process it.
		/// Call to dev null if the current command is in the progress of executing.
		///</summary>
		public void Next()
		{
			// Blocks until the queue is non-empty, because the default predicate never ends the
			// wait early.
			this.WaitForItemInQueue();
			this.ProcessItemInQueueBlocking();
		}
		
	}
}
