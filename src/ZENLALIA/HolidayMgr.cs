namespace ZENLALIA {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using UnityEngine;

	using Brimenex.Core;

	using ValleRia.Logging;
	using ValleRia.Utils;
	using ValleRia.Utils.String;

	/// <summary>
	/// A class that manages holiday themes.
	/// </summary>
	public class HolidayMgr {

		/// <summary>
		/// Created eagerly with the class, so every caller shares one manager and no lazy-init race
		/// exists.
		/// </summary>
		private static HolidayMgr instance = new HolidayMgr();
		/// <summary>
		/// Gets the singleton instance of <see cref="HolidayMgr"/>.
		/// </summary>
		public static HolidayMgr Instance { get { return instance; } }

		/// <summary>
		/// Gets the currently active holiday thene.
		/// </summary>
		public HolidayType ActiveHoliday {
			// Recomputed on every read from the current UTC time and remote setting; nothing is
			// cached, so a theme switches on or off as soon as the window is crossed.
			get {
				// Christmas is the only holiday checked; any other type always yields None here.
				if (IsHolidayActive(HolidayType.Christmas)) {
					return HolidayType.Christmas;
				}
				return HolidayType.None;
			}
		}

		/// <summary>
		/// Gets whether Christmas is active.
		/// </summary>
		public bool IsChristmas { get { return ActiveHoliday == HolidayType.Christmas; } }

		// Christmas

		/// <summary>
		/// Updates the preloader scene to the current holiday theme.
		/// </summary>
		/// <param name="_root">Root.</param>
		public void UpdatePreloaderScene(Transform _root) {
			// Each themed update runs only while Christmas is active, and a missing child or
			// component is logged instead of thrown.
			SafeUpdate(HolidayType.Christmas, "UpdatePreloaderScene", () => {
				_root.Find("xmas_snow").gameObject.SetActive(true);
				});
		}

		/// <summary>
		/// Updates the main menu scene to the current holiday theme.
		/// </summary>
		/// <param name="_bg">The background image.</param>
		public void UpdateMainMenuScene(UISprite _bg) {
			SafeUpdate(HolidayType.Christmas, "UpdateMainMenuScene", () => {
				// The atlas is swapped before the sprite name is set so the name resolves against
				// the holiday atlas.
				SceneUtils.ReplaceDummyAtlas(_bg.atlas, "Main-Menu-splash-atlas_xmas", "Backgrounds");
				_bg.spriteName = "Splash_xmas";
				_bg.transform.Find("logo-container").Find("logo").Find("xmas_snow").gameObject.SetActive(true);
			});
		}

		// Solo

		/// <summary>
		/// Checks if the default scene borders should be added, based on the theme.
		/// </summary>
		/// <returns>True, if the default borders should be shown. False otherwise.</returns>
		public bool ShouldAdDefaultGameSceneBorders() {
			// Borders are defined through Solo_xmas.psb. No need to add the default ones for Xmas.
			if (IsChristmas && Scenes.Scenes.Instance.CurrentLevelName == "Solo") {
				// The Christmas Solo scene brings its own borders, so adding the default ones
				// would draw a second set.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Updates the Solo scene to the current holiday theme.
		/// </summary>
		/// <param name="_bg">The background image.</param>
		/// <param name="_scene">The scene to add.</param>
		public void UpdateSoloScene(UISprite _bg, GameObject _scene) {
			SafeUpdate(HolidayType.Christmas, "UpdateSoloScene", () => {
				// Sprite name "back" must exist in the replaced holiday atlas, not the default
				// one.
				SceneUtils.ReplaceDummyAtlas(_bg.atlas, "bg-atlas_xmas", "Minigames/Solo");
				_bg.spriteName = "back";
				string prefabName = "Prefabs/DummyAtlases/Borders/borders-Solo_xmas";
				// Zero offsets place the holiday borders flush with the scene.
				GraphicLayer.ins.CreateScreenBorders(_scene, prefabName, 0, 0);
			});
		}

		// Level up scene

		/// <summary>
		/// Updates the LevelUpRewardsPanel to the current holiday theme.
		/// </summary>
		/// <param name="_sprocket">Sprocket.</param>
		public void UpdateLevelUpRewardsPanel(UISprite _sprocket) {
			SafeUpdate(HolidayType.Christmas, "UpdateLevelUpRewardsPanel", () => {
				_sprocket.spriteName = "sprocket-level-up_xmas";
			});
		}

		// Solo tutorials

		/// <summary>
		/// Gets the Solo glyph strings for the current holiday theme.
		/// </summary>
		/// <returns>The glyphs, as an string array.</returns>
		public string[] GetSoloGlyphs() {
			// Key names for a string array in Vars; the holiday key is used only while Christmas
			// is active.
			string glyphs = "Solo_tiles_default";
			if (IsChristmas) {
				glyphs = "Solo_tiles_xmas";
			}
			return Vars.i.GetStringArray(glyphs);
		}

		// Show Score Panel

		/// <summary>
		/// Updates a generic panel to the current holiday theme.
		/// </summary>
		/// <param name="_panelFrame">Panel frame.</param>
		public void UpdateGenericPanel(Transform _panelFrame) {
			SafeUpdate(HolidayType.Christmas, "UpdateGenericPanel", () => {
				// The default sprocket is hidden before the holiday one is shown, so the two never
				// display together.
				_panelFrame.transform.Find("sprocket").gameObject.SetActive(false);
				_panelFrame.transform.Find("sprocket_xmas").gameObject.SetActive(true);
			});
		}

		// Tutorials (generic)

		/// <summary>
		/// Updates a generic tutorial to the current holiday theme.
		/// </summary>
		/// <param name="sprocket">Sprocket.</param>
		public void UpdateTutorialSprocket(GameObject sprocket) {
			if (IsChristmas) {
				// Guarded inline instead of through SafeUpdate, so failures here are swallowed
				// without any log.
				try {
					UISprite sprite = sprocket.transform.Find("sprocket_panel").Find("SprocketSprite").GetComponent<UISprite>();
					if (sprite != null) {
						sprite.spriteName = "sprocket_xmas";
					}
				} catch(Exception) {
					// We don't want a failed holiday update to crash the game
				}
			}
		}

		// HUD

		/// <summary>
		/// Gets a sprocket prefab name according to the current theme.
		/// </summary>
		/// <returns>The sprocket prefab name.</returns>
		/// <param name="_defaultName">The default sprocket prefab name.</param>
		public string GetSprocketPrefabName(string _defaultName) {
			if (IsChristmas) {
				// Appends "_xmas", e.g. "sprocket_hud" becomes "sprocket_hud_xmas"; a prefab with
				// that name must exist.
				return _defaultName + "_xmas";
			}
			return _defaultName;
		}

		/// <summary>
		/// Update the holiday theme for the progress panel.
		/// </summary>
		/// <param name="_parent">Parent.</param>
		public void UpdateProgressPanelSprocket(Transform _parent) {
			SafeUpdate(HolidayType.Christmas, "UpdateProgressPanelSprocket", () => {
				_parent.Find("sprocket").gameObject.SetActive(false);
				_parent.Find("sprocket_xmas").gameObject.SetActive(true);
			});
		}

		/// <summary>
		/// Checks the actual date against holiday date ranges to determine whether the given holiday theme is active.
		/// </summary>
		/// <returns><c>true</c> if the given holiday theme is active; <c>false</c> otherwise.</returns>
		/// <param name="_type">The holiday theme to check.</param>
		private bool IsHolidayActive(HolidayType _type) {
			// UTC is used for both now and the range bounds, so comparisons do not depend on the
			// device time zone.
			DateTime now = DateTime.UtcNow;
			List<HolidayRange> ranges = GetHolidayRanges(_type);
			if (ranges == null) {
				return false;
			}
			foreach (HolidayRange range in ranges) {
				// Both bounds are inclusive, but the end is midnight at the start of the end day,
				// so that day itself is only covered at 00:00:00.
				if (now >= range.StartTime && now <= range.EndTime) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the holiday ranges associated with the given holiday theme.
		/// </summary>
		/// <returns>The holiday ranges.</returns>
		/// <param name="_type">The holiday theme to query.</param>
		private List<HolidayRange> GetHolidayRanges(HolidayType _type) {
			switch(_type) {
			case HolidayType.Christmas:
				// The fallback applies when the remote value is missing; "29-11,02-01" means 29
				// November to 2 January.
				return GetHolidayRanges("xmas_theme_date_range", "29-11,02-01");
			default:
				return null;
			}
		}

		/// <summary>
		/// Gets a holiday range from the given Luminus variable.
		/// THe Luminus variable is expected to have the form "dd-MM,dd-MM", where the left-hand side is the start date and the right-hand side is the end date.
		/// Example: "25-12,20-01"
		/// </summary>
		/// <returns>The holiday range, or null if an error occured.</returns>
		/// <param name="_envVar">The Luminus env var holding the holiday range.</param>
		/// <param name="_fallback">The fallback value if Luminus server is down or retuns null.</param>
		private List<HolidayRange> GetHolidayRanges(string _envVar, string _fallback) {
			// Day comes before month in each part; swapping them either throws or builds a
			// different window.
			string serialized = Luminus.Instance.GetRuntimeEnvironmentVar(_envVar, _fallback);
			Logger.Debug("GetHolidayRange serialized: " + serialized);
			try {
				// Fewer than two comma parts or fewer than two numbers per part throws and is
				// caught below, leaving the theme off.
				List<string> rangeCtrlDateStrings = serialized.Split(",", StringSplitOptions.RemoveEmptyEntries).ToList();
				List<int> startDayMonth = rangeCtrlDateStrings[0].Split<int>("-", StringSplitOptions.RemoveEmptyEntries).ToList();
				List<int> endDayMonth = rangeCtrlDateStrings[1].Split<int>("-", StringSplitOptions.RemoveEmptyEntries).ToList();
				return GetHolidayRanges(new Pair<int, int>(startDayMonth[0], startDayMonth[1]), new Pair<int, int>(endDayMonth[0], endDayMonth[1]));
			} catch(Exception _exception) {
				// A bad value disables the theme instead of crashing; the raw string is logged for
				// diagnosis.
				Logger.Error("Cannot parse holiday range for Luminus env var: " + _envVar + " with value: " + serialized + ". Holiday theme will NOT be activated! Exception: " + _exception);
				return null;
			}
		}

		/// <summary>
		/// Gets a holiday range from a start and end date, without the year.
		/// The returned range can be composed of just one range or two ranges to cover the range from Dec 12th of one year to Jan 1st on the following year.
		/// </summary>
		/// <returns>The holiday range.</returns>
		/// <param name="_startDayMonth">The start day-month of the range.</param>
		/// <param name="_endDayMonth">The last day-month of the range.</param>
		private List<HolidayRange> GetHolidayRanges(Pair<int, int> _startDayMonth, Pair<int, int> _endDayMonth) {
			List<HolidayRange> ranges = new List<HolidayRange>();
			// Initialize in according with _startMonth
			int currentYear = DateTime.UtcNow.Year;
			// Pair.First is the day and Pair.Second the month; an invalid date such as 31-02
			// throws to the caller's catch.
			DateTime startTime = new DateTime(currentYear, _startDayMonth.Second, _startDayMonth.First, 0, 0, 0, DateTimeKind.Utc);
			// End a new year if needed
			DateTime endTime = new DateTime(currentYear, _endDayMonth.Second, _endDayMonth.First, 0, 0, 0, DateTimeKind.Utc);
			// An end earlier than the start means the window wraps into next year, e.g. 29-11 to
			// 02-01 ends on 2 January of next year.
			if (endTime < startTime) {
				endTime = new DateTime(currentYear + 1, endTime.Month, endTime.Day, 0, 0, 0, DateTimeKind.Utc);
			}
			// Add the first range encompasing the two dates
			HolidayRange firstRange = new HolidayRange(startTime, endTime);
			// The range starting this year is always present.
			ranges.Add(firstRange);
			// Add the second range that ends at the last day of the current year and starts in the last year.
			if (endTime.Year > startTime.Year) {
				// For a wrapping window, a copy shifted back one year covers early January of the
				// current year, e.g. 29 Nov last year to 2 Jan this year.
				startTime = startTime.AddYears(-1); // There's no need to convert to UTC as we only add years (and not days nor Hours)
				endTime = endTime.AddYears(-1);
				HolidayRange secondRange = new HolidayRange(startTime, endTime);
				// Inserted first so the list stays in chronological order.
				ranges.Insert(0, secondRange);
			}
			return ranges;
		}

		/// <summary>
		/// Safeguard holiday-related updates to never crash the game.
		/// </summary>
		/// <param name="_method">Method name.</param>
		/// <param name="_action">Holiday update, as lambda.</param>
		private void SafeUpdate(string _method, Action _action) {
			try {
				// Any exception from a theme update is logged and dropped so a theme problem never
				// stops the screen from loading.
				_action.Invoke();
			} catch(Exception e) {
				Logger.Error("Error while performing theme-related update (" + _method + "): ");
				Logger.Error(" theme exception=" + e);
			}
		}

		/// <summary>
		/// Safeguard holiday-related updates to never crash the game.
		/// </summary>
		/// <param name="_holiday">Holiday.</param>
		/// <param name="_method">Method name.</param>
		/// <param name="_action">Holiday update, as lambda.</param>
		private void SafeUpdate(HolidayType _holiday, string _method, Action _action) {
			// Compares against the active holiday, so an update for a holiday that is not active
			// only logs at debug level.
			if (ActiveHoliday == _holiday) {
				SafeUpdate(_method, _action);
			} else {
				Logger.Debug(_holiday + " is currently inactive. Skipping " + _method + " " + _holiday + " update.");
			}
		}

		/// <summary>
		/// Both times are UTC midnights built by GetHolidayRanges.
		/// </summary>
		private struct HolidayRange {
			public DateTime StartTime;
			public DateTime EndTime;

			public HolidayRange(DateTime _start, DateTime _end) {
				StartTime = _start;
				EndTime = _end;
			}

			public override string ToString() {
				return string.Format("[HolidayRange Start={0}, End={1}]", StartTime, EndTime);
			}
		}
	}
}
