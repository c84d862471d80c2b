/*
 * Builds the ad publisher: one AdPublisher serves both as the Ads target and as the inner
 * publisher of an observing filter decorator with a standard global filter and four TimeSpan
 * settings.
 */
namespace ZENLALIA {
	using System;
	using ValleRia.Ads;
	using ValleRia.Events;

	public static class MacroBasedAdPublisherFactory {

		/// <summary>
		/// Gets the Ad publishing system.
		/// </summary>
		/// <returns>The Ad publisher.</returns>
		public static IAdPublisher GetAdPublisher() {
			AdPublisher adPublisher = new AdPublisher();
			return new Ads(adPublisher, new ObservingAdFilterDecorator(adPublisher, new StandardGlobalAdFilter(), TimeSpan.FromSeconds(120), TimeSpan.FromSeconds(120), TimeSpan.FromSeconds(120), TimeSpan.FromSeconds(60)), new StandardAdSetup());
		}
	}
}
