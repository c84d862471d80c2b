/*
 * Keeps a set of listeners and calls OnLangUpdate on each one when the global language changes.
 * The static constructor subscribes on the first use of the class.
 */
using System.Collections.Generic;

namespace ValleRia.Localization {
	public static class UIMediator {

		private static HashSet<ILangUpdateListener> s_items;

		static UIMediator() {
			s_items = new HashSet<ILangUpdateListener>();
			Localizer.OnGlobalLanguageChanged += HandleOnGlobalLanguageChanged;
		}

		public static void Register(ILangUpdateListener _item) {
			// The HashSet ignores duplicates, so each listener is notified once per update.
			s_items.Add(_item);
		}

		public static bool Unregister(ILangUpdateListener _item) {
			return s_items.Remove(_item);
		}

		public static void UpdateAll() {
			foreach (ILangUpdateListener item in s_items) {
				item.OnLangUpdate();
			}
		}

		private static void HandleOnGlobalLanguageChanged(ILangDictionary _dic, string _newLang, string _prevLang) {
			UpdateAll();
		}

	}

}
