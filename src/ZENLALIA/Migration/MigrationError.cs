using System;
using ValleRia.Events;

namespace ZENLALIA.Migration
{
	/// <summary>
	/// Raised when a migration fails. Type says why it failed, and Description holds optional
	/// detail text.
	/// </summary>
	public class MigrationError : Event
	{
		// Types

		public enum Type
		{
			// The migration could not be completed because there was no connection to the backend
			NoConnection,

			// The server responded with a connection error
			ServerError,

			// A state was found that was contrary to what we expected. Most likely a backend or bundle issue
			UnexpectedState,

			// Migration has failed (because an action failed)
			ActionFailed,

			// The migration timed out waiting for action to complete
			ActionTimeout
		}

		// Constants

		public const string EVENT_ID = "MigrationError";

		// Members

		public readonly Type ErrorType;

		/// <summary>
		/// The one-argument constructor sets this to an empty string, never null.
		/// </summary>
		public readonly string Description;

		// Life cycle

		public MigrationError(Type _error) : this(_error, string.Empty)
		{
		}

		public MigrationError(Type _error, string _description) : base(MigrationError.EVENT_ID)
		{
			this.ErrorType = _error;
			this.Description = _description;
		}

		// object

		public override string ToString()
		{
			return string.Format("[MigrationError Type={0} Description={1}]", ErrorType, Description);
		}
	}
}
