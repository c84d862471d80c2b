using System.Collections.Generic;

namespace ValleRia.Scenes {
	
	/// <summary>
	/// A modal panel provider that simply returns no modal panels.
	/// </summary>
	public class NOOPModalPanelProvider : IActiveModalPanelProvider {
		public NOOPModalPanelProvider() { }

		/// <returns>Always null.</returns>
		public string LatestPanelName {
			get { return null; }
		}

		/// <returns>Always an empty list.</returns>
		public IList<string> AllActivePanelNames {
			// A new list on every call, so callers may change it freely.
			get { return new List<string>(); }
		}

		/// <returns>Always zero.</returns>
		public int TotalOpenPanels {
			get { return 0; }
		}
	}
}
