/*
 * Picks promo texts: a non-empty custom string from the promo's Meta wins, otherwise the
 * translation of a fallback lemma ID is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Localization;
using ValleRia.PromoCampaigns;
using ValleRia.Utils.String;

public static class PromoContentHelper {
    public static string GetTitle(PromoEvent _promo, string _fallbackLemmaID = null) {
        return GetText(_promo, _promo.Meta.Title, _fallbackLemmaID);
    }

    public static IList<string> GetDescriptions(PromoEvent _promo, string _fallbackLemmaID1 = null, string _fallbackLemmaID2 = null) {
        // [n] and [p] both become line breaks, and empty pieces are dropped: "Win[n]big[p][p]now"
        // yields "Win", "big", "now". Without a description, the result is always two entries
        // translated from the fallback IDs.
        string desc = _promo.Meta.Description;
        if (!string.IsNullOrEmpty(desc)) {
            desc = desc.Replace("[n]", "\n");
            desc = desc.Replace("[p]", "\n");
            return StringUtils.Split(desc, "\n", StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        return new List<string> { TextManager.Translate(_fallbackLemmaID1), TextManager.Translate(_fallbackLemmaID2) };
    }

    public static string GetButton1Text(PromoEvent _promo, string _fallbackLemmaID = null) {
        return GetText(_promo, _promo.Meta.Button1Text, _fallbackLemmaID);
    }

    public static string GetButton2Text(PromoEvent _promo, string _fallbackLemmaID = null) {
        return GetText(_promo, _promo.Meta.Button2Text, _fallbackLemmaID);
    }

    public static string GetText(PromoEvent _promo, string _customText, string _fallbackLemmaID = null) {
        string text = _customText;

        if (string.IsNullOrEmpty(text)) 
            text = TextManager.Translate(_fallbackLemmaID);
        
        return text;
    }
}
