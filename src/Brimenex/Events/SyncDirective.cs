/*
 * Event telling listeners to start or abort synchronization. The choice is held in a protected
 * field that subclasses can read.
 */
using System;
using Brimenex.Core;
using ValleRia.Events;

namespace Brimenex.Events
{
	public class SyncDirective : Event
	{
		public enum Type
		{
			Start,
			Abort,
		}

		public const string EVENT_ID = "SyncDirective";

		protected Type m_directiveType;

		public SyncDirective(Type _type) : base(EVENT_ID)
		{
			this.m_directiveType = _type;
		}
		
		public Type DirectiveType { get { return m_directiveType; } }
	}
}
