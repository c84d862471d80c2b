/*
 * Reports open modal panels: the newest name, all names, and a count.
 */
using System.Collections.Generic;

namespace ValleRia.Scenes
{
	public interface IActiveModalPanelProvider
	{
		string LatestPanelName { get; }
		IList<string> AllActivePanelNames { get; }
		int TotalOpenPanels { get; }
	}
}
