using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using NUnit.Framework;

namespace ZENLALIA.Tests
{
	/// <summary>
	/// Runs the program as a user does: player/ in a process of its own (the start runs once a process), each tap a line
	/// of its standard input. A tap on an object that is not there is printed as such, so "player: tap" shows that the
	/// screen holds the object. What the engine logs as a warning, an error or an exception follows what it prints.
	/// </summary>
	public static class PlayerProcess
	{
		public static string NewDataPath()
		{
			return Path.Combine(Path.GetTempPath(), "zenlalia-tests", Guid.NewGuid().ToString("N"));
		}

		public static string RunPlayer(params string[] _taps)
		{
			return RunPlayer(NewDataPath(), new Dictionary<string, string>(), _taps);
		}

		public static string RunPlayer(string _dataPath, IDictionary<string, string> _settings, params string[] _taps)
		{
			int exitCode;
			return RunPlayer(_dataPath, _settings, string.Empty, out exitCode, _taps);
		}

		public static string RunPlayer(string _dataPath, IDictionary<string, string> _settings, string _arguments, out int _exitCode,
			params string[] _taps)
		{
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "player.dll " + _arguments);
			info.WorkingDirectory = AppContext.BaseDirectory;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.Environment["UNITY_PERSISTENT_DATA_PATH"] = _dataPath;
			info.Environment.Remove("ZENLALIA_SERVER_URL");
			foreach (KeyValuePair<string, string> setting in _settings)
			{
				info.Environment[setting.Key] = setting.Value;
			}
			using (Process player = Process.Start(info))
			{
				if (_taps.Length > 0)
				{
					player.StandardInput.Write(string.Join("\n", _taps) + "\n");
				}
				player.StandardInput.Close();
				System.Text.StringBuilder errors = new System.Text.StringBuilder();
				player.ErrorDataReceived += (_sender, _line) => { lock (errors) errors.AppendLine(_line.Data); };
				player.BeginErrorReadLine();
				string output = player.StandardOutput.ReadToEnd();
				if (!player.WaitForExit(300000))
				{
					player.Kill();
				}
				player.WaitForExit();
				_exitCode = player.ExitCode;
				lock (errors)
				{
					return output + errors;
				}
			}
		}

		/// <summary>
		/// The lines come in this order, and the program logged no exception.
		/// </summary>
		public static void AssertInOrder(string _output, params string[] _lines)
		{
			int at = 0;
			foreach (string line in _lines)
			{
				int found = _output.IndexOf(line, at, StringComparison.Ordinal);
				Assert.GreaterOrEqual(found, 0, line + " missing or out of order in:\n" + _output);
				at = found + line.Length;
			}
			StringAssert.DoesNotContain("[Exception]", _output);
		}
	}
}
