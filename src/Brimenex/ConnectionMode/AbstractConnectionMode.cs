namespace Brimenex.ConnectionMode
{

	///<summary>
	/// Class defining the interface between a ConnectionManager and other classes especially relying on connection information (runners).
	///</summary>
	public abstract class AbstractConnectionMode
	{
		///<summary>
		/// Signifies which state the application should be in. Obviously, normal servercom should be performed in the online state and queued in offline mode.
		///</summary>
		public enum Mode
		{
			Online,
			Offline
		};

		/// <summary>
		/// Only subclasses can set the mode.
		/// </summary>
		public abstract AbstractConnectionMode.Mode ConnectionMode
		{
			get;
			protected set;
		}

	}

}
