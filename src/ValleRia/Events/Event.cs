namespace ValleRia.Events {
	/// <summary>
	/// An event class.
	/// </summary>
	public class Event {
		private string m_type;
		/// <summary>
		/// Events propagate by default; only stopPropagation clears this, and nothing here sets it
		/// back.
		/// </summary>
		private bool m_propagates = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Events.Event"/> class.
		/// </summary>
		/// <param name="_type">_Event type.</param>
		public Event(string _type) {
			m_type = _type;
		}

		/// <summary>
		/// Stops the propagation.
		/// </summary>
		public void stopPropagation() {
			m_propagates = false;
		}

		/// <summary>
		/// Determines whether this instance can propagate.
		/// </summary>
		/// <returns><c>true</c> if this instance can propagate; otherwise, <c>false</c>.</returns>
		public bool canPropagate() {
			return m_propagates;
		}

		/// <summary>
		/// Gets the type of this <see cref="ValleRia.Events.Event"/>.
		/// </summary>
		/// <value>This <see cref="Event"/> type.</value>
		public string type {
			get { return m_type; }
		}

		/// <summary>
		/// Converts this <see cref="ValleRia.Events.Event"/> to its string representation.
		/// </summary>
		/// <returns>The string representation of this <see cref="Event"/>.</returns>
		public override string ToString () {
			return string.Format ("[Event: type={0}]", type);
		}
	}
}
