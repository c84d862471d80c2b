/*
 * Callbacks for profiler section events: open, step or running duration queries, and close, each
 * passing the section name and how many sections are open.
 */
using System;

namespace ValleRia.Utils.Profiling
{
	public interface IProfilerEventHandler
	{
		void OnSectionOpened(string _section, int _totalOpen);
		void OnStepDurationQueried(string _section, string _stepID, int _totalOpen, TimeSpan _dur);
		void OnDurationQueried(string _section, int _totalOpen, TimeSpan _dur);
		void OnSectionClosed(string _section, int _totalOpen, TimeSpan _totalDur);
	}
}
