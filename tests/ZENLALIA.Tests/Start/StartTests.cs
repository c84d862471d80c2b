using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using NUnit.Framework;
using static ZENLALIA.Tests.PlayerProcess;

namespace ZENLALIA.Tests.Start
{
	/// <summary>
	/// Runs the program's start as a user does, through player/ in a process of its own (the start
	/// runs once a process), from the first scene to the main menu.
	/// </summary>
	[TestFixture]
	public class StartTests
	{
		[Test]
		public void StartsOnlineAndOpensTheMainMenu()
		{
			int exitCode;
			string output = RunPlayer(NewDataPath(), new Dictionary<string, string>(), string.Empty, out exitCode);

			Assert.AreEqual(0, exitCode, output);
			AssertInOrder(output, "AppStart: InitializingCore", "AppStart: LoadingContent", "AppStart: Authenticating",
				"AppStart: Authenticated", "AppStart: RetrievingResources", "AppStart: UserStateRetrieved",
				"AppStart: Complete", "player: scene ready: MainMenu");
			// The legacy device id migration ends at once, through the framework's log.
			StringAssert.Contains("[INFO] DeviceIDRetrieved retrieved", output);
			StringAssert.DoesNotContain("Retrying", output);
			// Facebook starts once the connectivity checks have found the server.
			StringAssert.DoesNotContain("therefore Facebook was not initialized", output);
		}

		[Test]
		public void ASecondLaunchKeepsWhatTheFirstStored()
		{
			string path = NewDataPath();
			int exitCode;
			string first = RunPlayer(path, new Dictionary<string, string>(), string.Empty, out exitCode);
			string second = RunPlayer(path, new Dictionary<string, string>(), string.Empty, out exitCode);

			StringAssert.Contains("[FirstLaunch]", first);
			StringAssert.DoesNotContain("[FirstLaunch]", second);
			StringAssert.Contains("\"session\": \"2\"", second);
			// The device id that the first launch retrieved and stored: the second logs in with it and retrieves none.
			string device = Regex.Match(first, "copy the device ID to the local storage: (\\S+)").Groups[1].Value;
			StringAssert.Contains("device_id%22%3A%22" + device + "%22", second);
			StringAssert.DoesNotContain("/device/retrieve/", second);
			// The lucky spin's wheel that the first launch asked for stays with the player's metrics: the second asks none.
			StringAssert.Contains("Rule=get_lucky_spin_wheel", first);
			StringAssert.DoesNotContain("Rule=get_lucky_spin_wheel", second);
		}

		[Test]
		public void StartsOfflineWhenTheServerIsUnreachable()
		{
			int exitCode;
			string output = RunPlayer(NewDataPath(), new Dictionary<string, string>(), "--offline", out exitCode);

			Assert.AreEqual(0, exitCode, output);
			AssertInOrder(output, "AppStart: Authenticating", "AppStart: NewLuminusConnectionModeApplied",
				"AppStart: UserStateRetrieved", "AppStart: Complete", "player: scene ready: MainMenu");
		}
	}
}
