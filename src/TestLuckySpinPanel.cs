/*
 * Test panel that shows the stored lucky-spin wheel, prize and grand prize as text, with buttons
 * to spin and to request or collect them. Each request or collect button first registers a
 * one-time listener for TransactionComplete on the dispatch proxy, then runs the matching helper
 * call. When the event arrives, UpdateAll re-reads and parses each serialized value and rewrites
 * the three labels. The spin button calls LuckySpinStateMgr without such a listener, and the
 * labels also refresh whenever the panel is enabled.
 */
using UnityEngine;
using System.Linq;
using ZENLALIA;

/// <summary>
/// Lucky Spin segmented panel
/// </summary>
public class TestLuckySpinPanel : AbstractPanel
{
	
	// -----------------------------
	// Constants
	// -----------------------------
	private const int TOTAL_MYSTERY_SLOTS = 1;

	// -----------------------------
	// References
	// -----------------------------
	public UIButton m_spinWheelBtn;
    public UIButton m_requestWheelBtn;
    public UIButton m_requestPrizeBtn;
    public UIButton m_collectPrizeBtn;
    public UIButton m_collectGrandPrizeBtn;

    public UILabel m_statusLabel;
    public UILabel m_wheelLabel;
    public UILabel m_prizeLabel;
    public UILabel m_grandPrizeLabel;

	// -----------------------------
	// Public methods
	// -----------------------------
	public void Init()
	{
		InitPanel();
	}
	
	// -----------------------------
	// Protected methods
	// -----------------------------
	
	/// <summary>
	/// Initialize panel handlers
	/// </summary>
	protected override void InitializeCustom()
	{
		// Handlers are bound by method name, so each string must match its public method exactly,
		// spelling included.
		m_spinWheelBtn.onTouchOff.Add(new EventDelegate(this, "OnSpinWheelBtnPressed"));
		m_requestWheelBtn.onTouchOff.Add(new EventDelegate(this, "OnRequestWheelBtnPressed"));
		m_requestPrizeBtn.onTouchOff.Add(new EventDelegate(this, "OnRequestPrizeBtnPressed"));
		m_collectPrizeBtn.onTouchOff.Add(new EventDelegate(this, "OnColllectPrizeBtnPressed"));
		m_collectGrandPrizeBtn.onTouchOff.Add(new EventDelegate(this, "OnColllectGrandPrizeBtnPressed"));
	}
	
	/// <summary>
	/// Called every time the panel is enabled
	/// </summary>
	protected override void EnableCustom()
	{
		UpdateAll();
	}
	
	public void OnSpinWheelBtnPressed()
	{
		StateMgr.HandleSpinPressed();
	}
	
	public void OnRequestWheelBtnPressed()
	{
        // The listener is registered before the request runs, so a completion raised during the
        // call still updates the labels.
        ListenForUpdate();
		ZENLALIALumHelper.Instance.ExecuteRequestLuckySpinWheel();
	}
	
	public void OnRequestPrizeBtnPressed()
	{
        ListenForUpdate();
		ZENLALIALumHelper.Instance.ExecuteRequestLuckySpinPrize();
	}
	
	public void OnColllectPrizeBtnPressed()
	{
        ListenForUpdate();
		ZENLALIALumHelper.Instance.ExecuteCollectLuckySpinPrize();
	}
	
	public void OnColllectGrandPrizeBtnPressed()
	{
        ListenForUpdate();
		ZENLALIALumHelper.Instance.ExecuteCollectLuckySpinGrandPrize();
	}

    private string GetWheelString()
    {
        var serializedWheel = LuckySpinUtils.GetSerializedWheel();
        var wheel = LuckySpinParsers.ParseWheelString(serializedWheel);

        // An unparseable wheel is reported as empty only when the serialized string is empty;
        // otherwise the raw string is shown.
        if (!wheel.IsValid)
        {
            if (serializedWheel == string.Empty)
            {
                return "Current Wheel is empty";
            }
            return "Invalid wheel format: " + serializedWheel;
        }

        // Slashes in the date text become dashes and colons become dots.
        var date = wheel.CreationDate.ToString().Replace("/", "-").Replace(":", ".");

        // Each resource becomes "count x name" with underscores turned into dashes; for example, 3
        // of "extra_life" gives "3 x extra-life".
        var resourceSnips = wheel.Resources.ToList().ConvertAll(snip => snip.Count + " x " + snip.Name.Replace("_", "-"));

        var resStr = "Current Wheel: \n -- " + ValleRia.Utils.String.StringUtils.Join(resourceSnips, "\n -- ") + "\n(created in " + date + ")";

        return resStr;
    }

    private string GetPrizeString()
    {
        var serializedPrize = LuckySpinUtils.GetSerializedPrize();
        var prize = LuckySpinParsers.ParsePrizeString(serializedPrize);

        if (!prize.IsValid)
        {
            if (serializedPrize == string.Empty)
            {
                return "Empty prize";
            }
            return "Invalid prize string: " + serializedPrize;
        }

        var date = prize.Date.ToString().Replace("/", "-").Replace(":", ".");

        // A collected prize is reported by date alone, without looking it up on the wheel.
        if (prize.Collected)
        {
            return "Prize collected in " + date;
        }

        // An uncollected prize is looked up against the current wheel to get its count and name.
        var snip = LuckySpinUtils.GetPrize(LuckySpinUtils.GetWheel(), prize);

        return "Prize -- " + snip.Count + " x " + snip.Name + ",\ncreated on " + date;
    }

    private string GetGrandPrizeString()
    {
        var serializedGrandPrize = LuckySpinUtils.GetSerializedGrandPrize();
        var grandPrize = LuckySpinParsers.ParseGrandPrizeString(serializedGrandPrize);

        // A day index of 0 is reported before validity is checked, so such a string shows 0
        // consecutive days even if it is otherwise invalid.
        if (grandPrize.DayIndex == 0)
        {
            return "Grand Prize -- 0 consecutive days";
        }

        if (!grandPrize.IsValid)
        {
            return "Invalid Grand Prize string: " + serializedGrandPrize;
        }

        // A last prize date equal to DateTime.MinValue is shown as "never".
        string lastPrizeDate = grandPrize.LastPrizeDate != System.DateTime.MinValue ? grandPrize.LastPrizeDate.ToString().Replace("/", "-").Replace(":", ".") : "never";

        return grandPrize.Resource.Count + " x " + grandPrize.Resource.Name + " -- " + grandPrize.DayIndex + " consecutive days, last day: " + lastPrizeDate;
    }
    
    private void ListenForUpdate()
    {
        // Each press adds its own one-time listener for the next TransactionComplete.
        ValleRia.Events.EventReceiver<Brimenex.Events.TransactionComplete>.ListenOnce(Brimenex.Core.LuminusDispatchProxy.Instance,
            ev => 
            {
                UpdateAll();
            });
    }

    private void UpdateAll()
    {
        m_wheelLabel.text = GetWheelString();
        m_prizeLabel.text = GetPrizeString();
        m_grandPrizeLabel.text = GetGrandPrizeString();
    }
    
    // - - - -
    // Private properties
    // - - - -
    private LuckySpinStateMgr StateMgr
    {
        // The state manager is fetched from the service registry on each access, not cached.
        get { return ValleRia.Application.ServicesByType.GetService<LuckySpinStateMgr> (); }
    }
			
	/// <summary>
	/// Panel stuff
	/// </summary>
	protected override void DisableCustom()
	{
	}
	
	protected override void OnCloseCustom()
	{
	}

    protected override ZENLALIA.Flow.PanelActions DefaultActionPack
    {
        get { return new ZENLALIA.Flow.PanelActions(); }
    }

    // -----------------------------
    // Public properties
    // -----------------------------
    /// <summary>
    /// The panel's unique ID.
    /// </summary>
    public override string PanelID
    {
        get { return "TestLuckySpinPanel"; }
    }
}
