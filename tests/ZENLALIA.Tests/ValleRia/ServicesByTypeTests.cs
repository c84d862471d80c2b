/*
 * Tests the static ServicesByType locator and the events it raises around each change. Adding a
 * service announces ServiceWillBeSet before and ServiceWasSet after, with FirstTime telling a
 * first set from a replacement, and the last service added is the one returned. Removal announces
 * ServiceWillBeRemoved and ServiceWasRemoved. The locator is shared by the whole process, so
 * finally removes the listener and the probe service.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using ValleRia.Application;
using ValleRia.Events;

namespace ZENLALIA.Tests.Framework
{
	/// <summary>
	/// The service locator that the game's services are registered in and looked up from.
	/// </summary>
	[TestFixture]
	public class ServicesByTypeTests
	{
		private interface IProbeService {}
		private class ProbeService : IProbeService {}

		[Test]
		public void SetReplaceRemove_AreAnnouncedBeforeAndAfterTheChange()
		{
			List<string> heard = new List<string>();
			EventReceiver<Event> listener = new EventReceiver<Event>(ev => {
				AbstractServiceEvent<Type> serviceEvent = ev as AbstractServiceEvent<Type>;
				if (serviceEvent != null && serviceEvent.Key == typeof(IProbeService)) {
					string first = ev is ServiceWasSetEvent<Type> ? (((ServiceWasSetEvent<Type>)ev).FirstTime ? "(first)" : "(again)") : "";
					// HasService is read inside the handler, so each entry shows whether the
					// service is present at that moment: False before the first set, False after
					// the removal.
					heard.Add(ev.type + first + ":" + ServicesByType.HasService<IProbeService>());
				}
			});
			ServicesByType.AddListener(listener);
			try
			{
				ProbeService one = new ProbeService();
				ProbeService two = new ProbeService();
				ServicesByType.AddService(typeof(IProbeService), one);
				ServicesByType.AddService(typeof(IProbeService), two);
				Assert.AreSame(two, ServicesByType.GetService<IProbeService>());
				Assert.IsTrue(ServicesByType.RemoveService(typeof(IProbeService)));
				// A second remove finds nothing, returns false and raises no events: the expected
				// list has a single removal pair.
				Assert.IsFalse(ServicesByType.RemoveService(typeof(IProbeService)));

				Assert.AreEqual(new[] {
					"ServiceWillBeSet:False", "ServiceWasSet(first):True",
					"ServiceWillBeSet:True", "ServiceWasSet(again):True",
					"ServiceWillBeRemoved:True", "ServiceWasRemoved:False" }, heard);
			}
			finally
			{
				ServicesByType.RemoveListener(listener);
				ServicesByType.RemoveService(typeof(IProbeService));
			}
		}
	}
}
