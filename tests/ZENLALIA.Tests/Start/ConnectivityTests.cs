using System;
using NUnit.Framework;
using GameServer;
using ValleRia.Events;
using ValleRia.Network.Connectivity;
using ValleRia.Network.Connectivity.Events;
using ZENLALIA.Events.EventTypes;
using ZENLALIA.Tests.Game;

namespace ZENLALIA.Tests.Start
{
	/// <summary>
	/// The connectivity detector as the start builds it (ServicesSetup.SetupCoreUtils), pointed by
	/// its setting at the server stand-in, which answers the two check pages.
	/// </summary>
	[TestFixture]
	public class ConnectivityTests
	{
		[Test]
		public void ACheckFindsTheServerAndItsResultReachesTheListenersBeforeTheNextRound()
		{
			using (LocalGameServer server = new LocalGameServer()) {
				GameTestSetup.StartFramework();
				IBroadcastingDetector detector;
				Environment.SetEnvironmentVariable(DetectorFactory.HostVariable, server.Url);
				try {
					// As ServicesSetup.SetupCoreUtils builds it outside iOS.
					detector = DetectorFactory.CreateCompositeDetector(new TimeSpan(), new TimeSpan(), new TimeSpan());
				} finally {
					Environment.SetEnvironmentVariable(DetectorFactory.HostVariable, null);
				}
				bool online = false;
				detector.AddListener(new EventReceiver<ConnectivityResult>(_result => online |= _result.ConnectionActive));

				DateTime start = DateTime.UtcNow;
				detector.DetectNow();
				GameTestSetup.WaitUntil(() => online, "an online result");

				Assert.Less(DateTime.UtcNow - start, TimeSpan.FromSeconds(DetectorFactory.RedetectionIntervalSec));
			}
		}
	}
}
