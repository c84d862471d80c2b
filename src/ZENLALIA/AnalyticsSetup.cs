/*
 * Registers analytics sinks on SW.Analytics at startup: a debug-level console logger in every
 * case, then a Flurry manager and a deltaDNA manager when their names appear in the
 * enabled-service list. Both remote managers get event filters built from the same combined list
 * returned by GetDDNAEvents, a BlockSome for Flurry and an AllowSome for deltaDNA. Flurry reports
 * initialization directly, while deltaDNA hands the factory a callback to do so.
 */
using System;
using System.Collections.Generic;
using ValleRia.Analytics.Content;
using ValleRia.Analytics.Filters;
using ValleRia.Logging;
using ValleRia.Core;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace ZENLALIA
{
    public static class AnalyticsSetup
    {
        
        /// <summary>
        /// Sets up various service managers (e.g. analytics systems) that will take care of various SW.Core globals and other services
        /// </summary>
        public static void SetupServices()
        {
            var availableServices = GetEnabledServices();

            SW.Analytics.Add(new AnalyticsConsoleLogger(SW.Logger, LogLevel.Debug));

            // Names must match the entries from GetEnabledServices exactly, case included.
            if (availableServices.Contains("flurry"))
            {
                InitFlurry();
            }

            if (availableServices.Contains("deltaDNA"))
            {
                InitDeltaDNA();
                // Engage campaign setup runs only after the deltaDNA manager has been added.
                InitDDNAEngage();
            }
        }
        
        private static void InitFlurry()
        {
            // Flurry is skipped entirely on Windows Phone, so no initialized notification is sent
            // for it there.
            if (!SW.PlatformIsWindowsPhone)
            {
                var flurry = new FlurryAnalyticsMgr("YOUR_FLURRY_API_KEY", Debug.isDebugBuild, false);
                flurry.AppVersion = SW.AppHelper.Version;
                flurry.UserID = ZENLALIALumHelper.Instance.UserTokenOrLastUsed;
                flurry.EventFilter = new BlockSome(GetDDNAEvents());
                SW.Analytics.Add(flurry);
                ZENLALIAAnalytics.instance.AnalyticsInitialized("flurry");
            }
        }

        private static void InitDeltaDNA()
        {
            var device = new DeltaDNAConfig("YOUR_DDNA_ENVIRONMENT_KEY", "https://collect.analytics.example/collect/api", "https://engage.analytics.example");
            device.AppVersion = SW.AppHelper.Version;
            device.DebugMode = SW.AppHelper.DeveloperMode;
            device.UserID = ZENLALIALumHelper.Instance.UserTokenOrLastUsed;
            
            var factory = new DeltaDNAAnalyticsMgrFactory();
            // Rather than reporting initialization immediately, a callback bound to "deltaDNA" is
            // passed to the factory.
            var ddna = factory.Create(device, new ValleRia.Actions.DelegateAction<string>(ZENLALIAAnalytics.instance.AnalyticsInitialized, "deltaDNA"));
            ddna.EventFilter = new AllowSome(GetDDNAEvents());
            
            SW.Analytics.Add(ddna);
            
            SW.Logger.Info("DeltaDNA analytics manager added.");
        }

        private static void InitDDNAEngage()
        {
            ServicesSetup.SetupDDNACampaignActivation();
        }



        private static IList<string> GetDDNAEvents()
        {
            var events = new List<string>();
            // Joins the library's event list with the game's own; duplicates are kept.
            events.AddRange(DeltaDNAConsts.AllEvents);
            events.AddRange(ZENLALIA.DDNAConsts.AllEvents);
            return events;
        }
        
        private static IList<string> GetEnabledServices()
        {
            // A fixed comma-separated string, so both names are always returned; adding a name
            // here needs a matching check in SetupServices.
            var allServices = "flurry,deltaDNA";
            return new List<string>(allServices.Split(','));
        }

    }

}
