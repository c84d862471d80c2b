using System;
using System.Diagnostics;
using System.IO;
using NUnit.Framework;

namespace ZENLALIA.Tests.Start
{
	/// <summary>
	/// Runs the program's start as a user does, through player/ in a process of its own (the start
	/// runs once a process), from the first scene to the main menu.
	/// </summary>
	[TestFixture]
	public class StartTests
	{
		private static string NewDataPath()
		{
			return Path.Combine(Path.GetTempPath(), "zenlalia-start-tests", Guid.NewGuid().ToString("N"));
		}

		private static string RunPlayer(string _arguments, out int _exitCode)
		{
			return RunPlayer(_arguments, NewDataPath(), out _exitCode);
		}

		private static string RunPlayer(string _arguments, string _dataPath, out int _exitCode)
		{
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "player.dll " + _arguments);
			info.WorkingDirectory = AppContext.BaseDirectory;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.Environment["UNITY_PERSISTENT_DATA_PATH"] = _dataPath;
			info.Environment.Remove("ZENLALIA_SERVER_URL");
			using (Process player = Process.Start(info))
			{
				player.StandardInput.Close();
				player.ErrorDataReceived += (_sender, _line) => {};
				player.BeginErrorReadLine();
				string output = player.StandardOutput.ReadToEnd();
				if (!player.WaitForExit(120000))
				{
					player.Kill();
				}
				_exitCode = player.ExitCode;
				return output;
			}
		}

		private static void AssertInOrder(string _output, params string[] _lines)
		{
			int at = 0;
			foreach (string line in _lines)
			{
				int found = _output.IndexOf(line, at, StringComparison.Ordinal);
				Assert.GreaterOrEqual(found, 0, line + " missing or out of order in:\n" + _output);
				at = found + line.Length;
			}
		}

		[Test]
		public void StartsOnlineAndOpensTheMainMenu()
		{
			int exitCode;
			string output = RunPlayer(string.Empty, out exitCode);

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
			string first = RunPlayer(string.Empty, path, out exitCode);
			string second = RunPlayer(string.Empty, path, out exitCode);

			StringAssert.Contains("[FirstLaunch]", first);
			StringAssert.DoesNotContain("[FirstLaunch]", second);
			StringAssert.Contains("\"session\": \"2\"", second);
			// The server stand-in keeps the player too: the second login finds the first launch's transactions.
			StringAssert.Contains("\"profile\":\"user-1\"", second);
			StringAssert.DoesNotContain("\"transactions\":0,", second);
		}

		[Test]
		public void StartsOfflineWhenTheServerIsUnreachable()
		{
			int exitCode;
			string output = RunPlayer("--offline", out exitCode);

			Assert.AreEqual(0, exitCode, output);
			AssertInOrder(output, "AppStart: Authenticating", "AppStart: NewLuminusConnectionModeApplied",
				"AppStart: UserStateRetrieved", "AppStart: Complete", "player: scene ready: MainMenu");
		}
	}
}
