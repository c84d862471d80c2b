using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValleRia.Core;
using ValleRia.Network.Connectivity;

namespace ZENLALIA.Events.EventTypes
{
	/// <summary>
	/// Builds the connectivity detectors that ServicesSetup registers. A zero TimeSpan given to a
	/// Create method takes the matching default below. The default check URLs are sent to the
	/// host named by the environment variable ZENLALIA_CONNECTIVITY_HOST (127.0.0.1 when unset; a
	/// URL such as http://127.0.0.1:8787/ gives scheme, host and port), never to the outside hosts
	/// of ConnectivityConsts.
	/// </summary>
	public static class DetectorFactory
	{
		public const string HostVariable = "ZENLALIA_CONNECTIVITY_HOST";

		public static bool AlwaysSecureDefaultURLs = false;
		public static bool SecureDefaultURLsOnIOS = false;
		public static int RedetectionIntervalSec = 30;
		public static int TimeoutSec = 5;
		public static float UpdateIntervalSec = 1.0f;

		public static IConnectivityDetector CreateRawGoogle204Detector()
		{
			return CreateWebDetector(DefaultURL(ConnectivityConsts.GOOGLE_204_URL), new WebResponseInspectorStatus(HttpStatusCode.NoContent), TimeSpan.Zero);
		}

		public static IConnectivityDetector CreateRawApple1Detector()
		{
			return CreateWebDetector(DefaultURL(ConnectivityConsts.APPLE_1_URL), new WebResponseInspectorResponseString(ConnectivityConsts.APPLE_RESPONSE_STRING, ContentMatchingType.Contains), TimeSpan.Zero);
		}

		/// <summary>
		/// Online when any of the given detectors is. Each detector checks again every redetection
		/// interval; the composite's status is broadcast every update interval, so the result of a
		/// DetectNow reaches the listeners within one update.
		/// </summary>
		public static IBroadcastingDetector CreateCompositeDetector(List<IConnectivityDetector> _detectors, TimeSpan _redetectionInterval, TimeSpan _updateInterval, TimeSpan _timeout)
		{
			List<IConnectivityDetector> scheduled = _detectors.Select(_detector => (_detector is IBroadcastingDetector)
				? CreateScheduledDetector((IBroadcastingDetector)_detector, _redetectionInterval)
				: _detector).ToList();
			TimeSpan update = _updateInterval > TimeSpan.Zero ? _updateInterval : TimeSpan.FromSeconds(UpdateIntervalSec);
			return new BroadcastingDetector(new CompositeDetector(1, scheduled), new TickBasedScheduler(SW.TickAgent, update));
		}

		/// <summary>
		/// The composite of the default detectors.
		/// </summary>
		public static IBroadcastingDetector CreateCompositeDetector(TimeSpan _redetectionInterval, TimeSpan _updateInterval, TimeSpan _timeout)
		{
			return CreateCompositeDetector(
				new List<IConnectivityDetector>() { CreateRawGoogle204Detector(), CreateRawApple1Detector() },
				_redetectionInterval,
				_updateInterval,
				_timeout);
		}

		/// <summary>
		/// Online when the URL answers with the given status, checked again every redetection interval.
		/// </summary>
		public static IBroadcastingDetector CreateCustomDetector(string _url, HttpStatusCode _status, TimeSpan _redetectionInterval, TimeSpan _updateInterval, TimeSpan _timeout)
		{
			return new BroadcastingDetector(CreateScheduledDetector(CreateWebDetector(_url, new WebResponseInspectorStatus(_status), _timeout), _redetectionInterval), CreateScheduler(_redetectionInterval));
		}

		/// <summary>
		/// The detector checked every redetection interval from now on: its first check runs here,
		/// since a web detector's first check only reports that it has never detected (offline).
		/// </summary>
		private static IBroadcastingDetector CreateScheduledDetector(IBroadcastingDetector _detector, TimeSpan _redetectionInterval)
		{
			ScheduledDetector scheduled = new ScheduledDetector(_detector, CreateScheduler(_redetectionInterval));
			scheduled.DetectNow();
			return scheduled;
		}

		private static IBroadcastingDetector CreateWebDetector(string _url, IWebResponseInspector _inspector, TimeSpan _timeout)
		{
			TimeSpan timeout = _timeout > TimeSpan.Zero ? _timeout : TimeSpan.FromSeconds(TimeoutSec);
			return new WebRequestDetector(
				new AsyncWebRequestExecutor(),
				_inspector,
				new ResetRequestFactory(new TimeoutURLRequestFactory(new SpawnedURLRequestFactory(_url), timeout)));
		}

		private static AbstractDetectionScheduler CreateScheduler(TimeSpan _redetectionInterval)
		{
			TimeSpan step = _redetectionInterval > TimeSpan.Zero ? _redetectionInterval : TimeSpan.FromSeconds(RedetectionIntervalSec);
			return new TickBasedScheduler(SW.TickAgent, step);
		}

		private static string DefaultURL(string _url)
		{
			UriBuilder uri = new UriBuilder(_url);
			string host = Environment.GetEnvironmentVariable(HostVariable);
			Uri server;
			if (host != null && host.Contains("://") && Uri.TryCreate(host, UriKind.Absolute, out server))
			{
				uri.Scheme = server.Scheme;
				uri.Host = server.Host;
				uri.Port = server.Port;
			}
			else
			{
				uri.Host = string.IsNullOrEmpty(host) ? "127.0.0.1" : host;
			}
			if (AlwaysSecureDefaultURLs || (SecureDefaultURLsOnIOS && SW.PlatformIsIOS))
			{
				uri.Scheme = "https";
				uri.Port = -1;
			}
			return uri.Uri.ToString();
		}
	}
}
