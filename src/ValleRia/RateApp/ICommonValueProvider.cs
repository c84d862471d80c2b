/*
 * Reads rate-app history: rated and rate-disabled version lists, the dates of the last prompt,
 * reminder and rating, the prompt count, and summed custom-event significance.
 */
using System;
using System.Collections.Generic;

namespace ValleRia.RateApp
{
	public interface ICommonValueProvider
	{
		IList<string> GetRatedVersions();
		IList<string> GetRateDisabledVersions();
		DateTime GetLastPromptDate();
		int GetTotalPrompts();
		DateTime GetLastReminderDate();
		DateTime GetLastRateDate();
		int GetTotalSignificanceOfCustomEvents();
	}
}
