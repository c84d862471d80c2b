/*
 * Energy shop tier panel whose title area shows a full-energy label, an energy-refill countdown or
 * a generator countdown, chosen from ShopUtils state. Initialization finds the labels and rollers
 * and creates a one-second interval that calls RefreshTimeRoller. Each tick works out again which
 * display applies and feeds the visible roller a time from the energy manager or from the
 * expiring-access provider. "EnergyUpdate" events from the energy manager also recheck the labels,
 * and disable or close removes the interval.
 */
using System;
using System.Collections.Generic;
using ZENLALIA;
using ValleRia.Tick;

using TimeSpan = System.TimeSpan;

/// <summary>
/// Energy shop panel
/// </summary>
public class EnergyShopPanel : AbstractTierShopPanel
{
	// -----------------------------
	// Private properties
	// -----------------------------
	// Refill countdown
	private UILabel m_fullEnergyLabel;
	private UILabel m_countdownLabel;
	private UILabel m_generatorLabel;
	private UILabel m_eternalHeartLabel;
	private TimeRollerPanel m_refillTimeRoller;
	private LongTimeRollerPanel m_generatorTimeRoller;
	
	/// <summary>
	/// Receiver returned by SetInterval; the same object is added to and removed from TickAgent as
	/// countdowns show and hide, and it is removed by ClearIntervals.
	/// </summary>
	private TickReceiver m_refillInterval;
	
	private DateTime m_initialTime;
	
	private enum CountdownType
	{
		EnergyRefill,
		GeneratorActive
	}
	// -----------------------------
	// Protected methods
	// -----------------------------
	
	/// <summary>
	/// Initialize panel handlers
	/// </summary>
	protected override void InitializeTierShopCustom()
	{
		// References come first, because every later step here dereferences the label and roller
		// fields.
		SetupReferences();

		m_refillTimeRoller.Initialize();
		m_generatorTimeRoller.Initialize();
		
		// Any interval left from an earlier initialization is removed before a new one replaces
		// the field.
		ClearIntervals();
		
		SetMainCountdownInterval();
		
		RefreshRefillLabels();
		RefreshTimeRoller();
		
		Refresh();
	}
	
	private void SetupReferences()
	{
		SetupSubtitleReferences();
	}
	
	private void SetupSubtitleReferences()
	{
		UnityEngine.Transform titlePanelTransform = transform.Find("panel_bg").transform.FindChild("title_panel");
		
		m_countdownLabel = titlePanelTransform.Find("title_countdown_lbl").GetComponent<UILabel>();
		m_generatorLabel = titlePanelTransform.Find("title_generator_lbl").GetComponent<UILabel>();
		m_fullEnergyLabel = titlePanelTransform.Find("title_full_lbl").GetComponent<UILabel>();
		m_refillTimeRoller = titlePanelTransform.Find("time_roller_92").GetComponent<TimeRollerPanel>();
		m_generatorTimeRoller = titlePanelTransform.Find("generator_long_roller_92").GetComponent<LongTimeRollerPanel>();
	}
	
	protected override void EnableTierShopCustom()
	{
		((ValleRia.Events.IEventDispatcher)ValleRia.Application.ServicesByType.GetService<IEnergyMgr>()).AddListener(this);
		EnableIAPs();
	}
	
	protected override void DisableTierShopCustom()
	{
		ClearIntervals();
		ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().RemoveListener(this);
	}
	
	protected override void notifyTierShopCustom(ValleRia.Events.Event _event)
	{
		if (_event.type == "EnergyUpdate")
		{
			RefreshRefillLabels();
		}
	}
	
	protected override void OnCloseShopCustom()
	{
		ClearIntervals();
	}
	
	protected override void RefreshTierShopCustom()
	{
		RefreshRefillLabels();
	}

	
	private void RefreshRefillLabels()
	{
		// This resets the title to the full-energy state: countdowns hidden, the full label shown
		// and the tick receiver removed. A branch below may then switch to a countdown.
		HideTimeRollers();
		
		// Checks run in priority order: eternal heart, then an active energy pass, then energy not
		// full. Both an eternal heart and full energy with no pass keep the full label.
		if (ShopUtils.HasEternalHeart)
		{			
		}
		else if (ShopUtils.IsEnergyPassActive)
		{
			ShowTimeRoller(CountdownType.GeneratorActive);
		}
		else if (!ShopUtils.IsEnergyFull)
		{
			ShowTimeRoller(CountdownType.EnergyRefill);
		}
	}
	
	private void ShowTimeRoller(CountdownType _type)
	{
		m_fullEnergyLabel.gameObject.SetActive(false);
		m_refillTimeRoller.gameObject.SetActive(false); 
		m_countdownLabel.gameObject.SetActive(false);
		m_generatorTimeRoller.gameObject.SetActive(false);
		m_generatorLabel.gameObject.SetActive(false);
	
		if (_type == CountdownType.EnergyRefill)
		{
			m_refillTimeRoller.gameObject.SetActive(true);
			m_countdownLabel.gameObject.SetActive(true);
			m_countdownLabel.text = TextManager.Translate("next_energy_refill").ToUpperInvariant();
		} else {
			m_generatorTimeRoller.gameObject.SetActive(true);
			m_generatorLabel.gameObject.SetActive(true);
			m_generatorLabel.text = TextManager.Translate("generator_running").ToUpperInvariant();
		}
		
		// The receiver is removed before it is added, so the once-per-second calls that come back
		// through here re-register it instead of stacking copies.
		ValleRia.Core.SW.TickAgent.RemoveListener(m_refillInterval);
		ValleRia.Core.SW.TickAgent.AddListener(m_refillInterval);
	}
	
	private void HideTimeRollers()
	{
		m_countdownLabel.gameObject.SetActive(false); 
		m_refillTimeRoller.gameObject.SetActive(false);
		m_generatorTimeRoller.gameObject.SetActive(false);
		m_generatorLabel.gameObject.SetActive(false);
		m_fullEnergyLabel.gameObject.SetActive(true);
		
		ValleRia.Core.SW.TickAgent.RemoveListener(m_refillInterval);
	}
	
	private void RefreshTimeRoller()
	{
		RefreshRefillLabels();
		
		
		// The roller to feed is chosen by activeSelf, so it matches what RefreshRefillLabels has
		// just shown.
		if (m_refillTimeRoller.gameObject.activeSelf)
		{
			m_refillTimeRoller.ShowTime(ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().TimeToUnitRefill);
		} else if (m_generatorTimeRoller.gameObject.activeSelf)
		{
			m_generatorTimeRoller.ShowTime(GeneratorRemainingTime);
		}
	}
	
	private void SetMainCountdownInterval()
	{
		// Every 1.0 seconds the callback ignores its delta and runs the whole label and roller
		// refresh again.
		m_refillInterval = TickHelper.SetInterval(1.0f,
		                                          (float _dt) =>
		{
			RefreshTimeRoller();
		});
	}
	
	private void ClearIntervals()
	{
		TickHelper.RemoveReceiver(m_refillInterval);
	}
	
	// - - - -
	// Private properties
	// - - - -
	/// <summary>
	/// Gets the time upgrade remaining.
	/// </summary>
    private TimeSpan GeneratorRemainingTime
	{
		get
		{
			// Without an active energy pass, or without feature info for "energy", the remaining
			// time is zero.
			if (ShopUtils.IsEnergyPassActive)
            {
                var featureInfo = ExpiringAccessProvider.GetFeatureInfo("energy");
                if (featureInfo == null)
                {
                    return TimeSpan.Zero;
                }
                var expirationDate = featureInfo.ExpirationDate;
                var currentDate = ValleRia.Core.SW.LastAccessProvider.LastAccessUTC;
                // Example: an expiration three days and four hours after the last recorded access
                // gives 3.04:00:00 for the long roller.
                return expirationDate - currentDate;
            }
			
			return TimeSpan.Zero;
		}
	}

    private ValleRia.ExpiringAccess.IExpiringAccessProvider ExpiringAccessProvider
    {
        get { return ValleRia.Application.ServicesByType.GetService<ValleRia.ExpiringAccess.IExpiringAccessProvider>(); }
    }
		
	/// <summary>
	/// A list of ordered items depending on the order of the panels in the background-right and their leftPanel whichs
	/// </summary>
	protected override System.Collections.Generic.IList<string> ItemsOrdered
	{
		// Each read builds a new list, so a caller that changes it does not affect later reads.
		get { return new List<string>() { "VideoEnergyReward"
            , "MonthlyPass", "FreePass"
            , "EnergyGenerator"
            , "EnergyExtension", "EnergyRefill"
        }; }
	}
	
	/// <summary>
	/// The panel's type.
	/// </summary>
	public override ShopPanel.Type PanelType
	{
		get { return ShopPanel.Type.Energy; }
	}

	// -----------------------------
	// Public properties
	// -----------------------------
	/// <summary>
	/// The panel's unique ID.
	/// </summary>
	public override string PanelID
	{
		get { return "EnergyPanel"; }
	}
}
