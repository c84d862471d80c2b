/*
 * Wraps another global ad filter with per-ad-type cooldowns. It listens on the dispatcher for
 * successful ad shows and stamps the time for each type. AllowAds refuses a placement whose type,
 * or the shared non-rewarded slot, was shown more recently than its delay, and only then asks the
 * wrapped filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Ads;
using ValleRia.Ads.Events;
using ValleRia.Events;
using ValleRia.Logging;

namespace ZENLALIA {
	public class ObservingAdFilterDecorator : IGlobalAdFilter, IEventReceiver {
		/// <summary>
		/// AdTypeAnythingNonRewarded is not a real ad type; it is a shared timestamp and delay slot
		/// updated by both interstitials and non-rewarded videos, so showing one can hold back the
		/// other.
		/// </summary>
		public enum AdTypeExt {
			AdTypeInterstitial = 1,
			AdTypeBanner = 2,
			AdTypeNonRewardedVideo = 3,
			AdTypeRewardedVideo = 4,
			AdTypeAnythingNonRewarded = 5,
		}

		private IGlobalAdFilter m_internalFilter;
		private IDictionary<AdTypeExt,TimeSpan> m_delaysByAdType;
		/// <summary>
		/// Types never shown have no entry here and read as DateTime.MinValue, which passes any
		/// delay.
		/// </summary>
		private IDictionary<AdTypeExt,DateTime> m_lastSeenByAdType;


		public ObservingAdFilterDecorator(IEventDispatcher	_dispatcher, IGlobalAdFilter _filter, IDictionary<AdTypeExt,TimeSpan> _delays) {
			m_internalFilter = _filter;
			m_delaysByAdType= _delays;
			m_lastSeenByAdType = new Dictionary<AdTypeExt, DateTime>();

			// Registration happens in the constructor, so tracking of shows starts as soon as the
			// instance exists.
			_dispatcher.AddListener(this);
		}

		public ObservingAdFilterDecorator(IEventDispatcher	_dispatcher, IGlobalAdFilter _filter) : 
				this(_dispatcher, _filter, new Dictionary<AdTypeExt, TimeSpan>()) {
		}

		/// <summary>
		/// Every delay defaults to zero, which always passes; banners get no entry because they are
		/// never rate-limited.
		/// </summary>
		public ObservingAdFilterDecorator(
			IEventDispatcher	_dispatcher, 
			IGlobalAdFilter		_filter,
			TimeSpan			_interstitialDelay		= default(TimeSpan),
			TimeSpan			_nonRewardedVideoDelay	= default(TimeSpan),
			TimeSpan			_anythingNonRewardedDelay = default(TimeSpan),
			TimeSpan			_rewardedVideoDelay		= default(TimeSpan)
		) : this(_dispatcher, _filter, new Dictionary<AdTypeExt, TimeSpan> {
			{AdTypeExt.AdTypeInterstitial, 		_interstitialDelay		},
			{AdTypeExt.AdTypeNonRewardedVideo,	_nonRewardedVideoDelay	},
			{AdTypeExt.AdTypeAnythingNonRewarded,_anythingNonRewardedDelay},
			{AdTypeExt.AdTypeRewardedVideo,		_rewardedVideoDelay		}
		}) {
		}

		public bool AllowAds(AdPlacement _placement) {
			// The cooldown check runs first, so the wrapped filter is consulted only when the
			// timing allows.
			if (!AllowAdsByLastSeen(_placement)) {
				return false;
			}
			return m_internalFilter.AllowAds(_placement);
		}

		private bool AllowAdsByLastSeen(AdPlacement _placement) {
			if (_placement == null) {
				return true;
			}

			// TranslateAdType throws ArgumentOutOfRangeException for an AdType outside its four
			// cases, and that exception leaves AllowAds.
			AdTypeExt extAdType = TranslateAdType(_placement.AdType);
			switch (extAdType) {
				case AdTypeExt.AdTypeInterstitial: {
					return ShouldAllow(AdTypeExt.AdTypeInterstitial, AdTypeExt.AdTypeAnythingNonRewarded);
				}
				case AdTypeExt.AdTypeBanner: {
					return true;
				}
				case AdTypeExt.AdTypeNonRewardedVideo: {
					return ShouldAllow(AdTypeExt.AdTypeNonRewardedVideo, AdTypeExt.AdTypeAnythingNonRewarded);
				}
				case AdTypeExt.AdTypeRewardedVideo: {
					return ShouldAllow(AdTypeExt.AdTypeRewardedVideo);
				}
				default: {
					return true;
				}
			}
		}

		/// <summary>
		/// Every listed type must pass, and a missing delay counts as zero. For example, with an
		/// interstitial delay of 60 s, a shared delay of 120 s and an interstitial shown 90 s ago,
		/// the first check passes and the second blocks.
		/// </summary>
		private bool ShouldAllow(params AdTypeExt[] _types) {
			Logger.Debug("Check to see ShouldAllow: " + string.Join(", ", _types.ToList().ConvertAll(item => item.ToString()).ToArray()));
			foreach (AdTypeExt type in _types) {
				DateTime lastSeen = GetLastSeen(type);
				bool canBeShown = DateTime.Now - lastSeen >= GetMinDelay(type);
				Logger.Debug($"   Last seen [{type}] --> {lastSeen}");
				Logger.Debug("   time passed since then: " + (DateTime.Now - lastSeen));
				Logger.Debug("   time required: " + GetMinDelay(type));
				Logger.Debug("    ---> " + (canBeShown ? "ALLOWED" : "BLOCKED"));
				if (!canBeShown) {
					return false;
				}
			}
			return true;
		}

		private void HandleAdShown(AdShowResult _result) {
			// Failed shows leave the timestamps untouched, so a failed attempt starts no cooldown.
			if (!_result.Success) {
				return;
			}

			AdTypeExt adType = TranslateAdType(_result.Config.AdType);
			UpdateLastSeen(adType);
			// Rewarded videos and banners stamp only their own type, so they never delay
			// non-rewarded ads.
			if (adType == AdTypeExt.AdTypeInterstitial || adType == AdTypeExt.AdTypeNonRewardedVideo) {
				UpdateLastSeen(AdTypeExt.AdTypeAnythingNonRewarded);
			}
		}

		private void UpdateLastSeen(AdTypeExt _type) {
			m_lastSeenByAdType[_type] = DateTime.Now;
		}

		private DateTime GetLastSeen(AdTypeExt _type) {
			DateTime lastSeen;
			if (!m_lastSeenByAdType.TryGetValue(_type, out lastSeen)) {
				return DateTime.MinValue;
			}
			return lastSeen;
		}

		private TimeSpan GetMinDelay(AdTypeExt _type) {
			TimeSpan minDelay;
			if (!m_delaysByAdType.TryGetValue(_type, out minDelay)) {
				return TimeSpan.Zero;
			}
			return minDelay;
		}

		private AdTypeExt TranslateAdType(AdType _type) {
			switch (_type) {
				case AdType.AdTypeInterstitial:
					return AdTypeExt.AdTypeInterstitial;
				case AdType.AdTypeBanner:
					return AdTypeExt.AdTypeBanner;
				case AdType.AdTypeVideo:
					return AdTypeExt.AdTypeNonRewardedVideo;
				case AdType.AdTypeRewardedVideo:
					return AdTypeExt.AdTypeRewardedVideo;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void LogResult(bool _result, string _msg = null) {
			Logger.Error(string.Format("AllowedToDisplayAds? {0}, {1}", _result ? "YES" : "No", _msg));
		}

		public void notify(ValleRia.Events.Event _event) {
			if (_event.type == "AdShowResult") {
				HandleAdShown(_event as AdShowResult);
			}
		}
	}
}
