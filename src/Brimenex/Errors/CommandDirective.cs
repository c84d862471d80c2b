using ValleRia.Events;

namespace Brimenex.Errors
{
	/// <summary>
	/// Asks the Luminus instance to run a whole flow, e.g. a login before a failed command is repeated.
	/// </summary>
	public class CommandDirective : Event
	{
		public enum Type
		{
			Login,
		}

		public const string EVENT_ID = "CommandDirective";

		private Type m_directiveType;

		public CommandDirective(Type _type) : base(EVENT_ID)
		{
			m_directiveType = _type;
		}

		public Type DirectiveType { get { return m_directiveType; } }
	}
}
