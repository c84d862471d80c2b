/*
 * Shows the player's energy as a row of capsule widgets under this object, one capsule per energy
 * point up to the maximum energy. Awake records every child capsule and its local position. Start
 * hides them all, enables as many as the energy manager's MaxEnergy, and fills them. From then on
 * it redraws once a second and on each "EnergyUpdate" event or Refresh call. When MaxEnergy
 * changes, Extend puts the capsules back at their recorded positions and re-enables the new count
 * before the fill is redrawn. While the energy source isn't Energy, the capsules are hidden.
 */
using UnityEngine;
using ZENLALIA;

public class MainMenuCapsuleGrid : MonoBehaviour, ValleRia.Events.IEventReceiver
{
    /// <summary>
    /// Child capsules in the order GetComponentsInChildren returns them; index i is the slot for
    /// energy point i+1.
    /// </summary>
    private MainMenuCapsule[] m_capsules = null;
    /// <summary>
    /// Slots meant to be visible, taken from MaxEnergy; it can be larger than m_capsules.Length.
    /// </summary>
    private int m_numActiveCapsules = 0;
    private ValleRia.Tick.TickReceiver m_tickReceiver = null;
    /// <summary>
    /// Local positions captured in Awake, so Extend can restore the layout the scene started with.
    /// </summary>
    private Vector3[] m_capsulePositions = null;
    private bool m_updateCapsules = true;

	// Use this for initialization
	void Awake()
    {
        SetupReferences();
	}
	
    void Start()
    {
        Initialize();
    }

    private void SetupReferences()
    {
        m_capsules = transform.GetComponentsInChildren<MainMenuCapsule>();
        m_capsulePositions = new Vector3[m_capsules.Length];

        for (int i = 0; i < m_capsules.Length; ++i)
        {
            m_capsulePositions[i] = m_capsules[i].transform.localPosition;
        }
    }

	void Initialize()
	{
        // Hiding first matters because ShowCapsules only enables, so capsules past MaxEnergy would
        // otherwise keep the state the scene gave them.
        HideCapsules();
        SetupCapacity();
        UpdateCapsules();
        SetRefillInterval();

        ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().AddListener(this);
        Brimenex.Core.LuminusDispatchProxy.Instance.AddListener(this);
    }
    
    protected void OnDestroy()
    {
        DisableRefillInterval();
        ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().RemoveListener(this);
        Brimenex.Core.LuminusDispatchProxy.Instance.RemoveListener(this);
    }

    public void UpdateCapsules()
    {
        // Any energy source other than Energy hides every capsule and skips the fill;
        // m_numActiveCapsules is kept for when the source is Energy again.
        if(ValleRia.Application.ServicesByType.GetService<IGameAvailabilityHelper>().CurrentEnergySource != EnergySource.Energy)
        {
            HideCapsules();
            m_updateCapsules = false;
        }
        else
        {
            ShowCapsules(m_numActiveCapsules);
            m_updateCapsules = true;
        }

        if(m_updateCapsules)
        {
            int numEnergy = ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().Energy;
            // Energy above the number of child capsules fills every capsule and the rest is not
            // shown.
            for (int i = 0; i < numEnergy && i < m_capsules.Length; ++i)
            {
                MainMenuCapsule capsule = m_capsules[i];
                double prevFill = capsule.FillPercent;
                capsule.SetFull();
            
                // Only capsules that were not already full get the pop (after 0.2 s, scale to 1.13
                // and back to 1), so the once-a-second redraw does not replay it.
                if(prevFill < 1)
                {
                    Anims.Perform(capsule.gameObject, new Anims.Action[] {
                        new Anims.Delay(0.2f),
                        new Anims.ActionEase( new Anims.ScaleTo(0.35f, 1.13f ), Interpolation.type.BackOut ),
                        new Anims.ActionEase( new Anims.ScaleTo(0.35f, 1.00f ), Interpolation.type.BackOut )
                    });
                }
            }

            // partial fill
            if(numEnergy < m_numActiveCapsules)
            {
                // With MaxEnergy 5 and Energy 3, capsules 0 to 2 are full, capsule 3 shows the
                // refill progress the manager reports for energy 3, and the loop below empties
                // capsule 4.
                double perc = ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().CurrentRefillPercentage(numEnergy);
                m_capsules[numEnergy].SetFill(perc);
            }
        
            // empty
            for(int i = numEnergy+1; i < m_numActiveCapsules; ++i)
            {
                m_capsules[i].SetEmpty();
            }
        }
        
        UIGrid grid = GetComponent<UIGrid>();
        if(grid != null)
        {
            GetComponent<UIGrid>().Reposition();
        }
    }
    
    public void SetupCapacity()
    {
        m_numActiveCapsules = ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().MaxEnergy;
        ShowCapsules(m_numActiveCapsules);

        UIGrid grid = GetComponent<UIGrid>();
        if(grid != null)
        {
            GetComponent<UIGrid>().Reposition();
        }
    }

    public void Extend()
    {
        for (int i = 0; i < m_capsules.Length; ++i)
        {
            m_capsules[i].transform.localPosition = m_capsulePositions[i];
        }

        m_numActiveCapsules = ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().MaxEnergy;

        HideCapsules();
        ShowCapsules(m_numActiveCapsules);
    }
    
    private void HideCapsules()
    {
        for(int i = 0; i < m_capsules.Length; ++i)
        {
            m_capsules[i].SetEnable(false);
        }
    }
    
    private void ShowCapsules()
    {
        ShowCapsules(m_capsules.Length);
    }
    
    private void ShowCapsules(int _numToShow)
    {
        // A count above the number of child capsules enables none of them.
        if(_numToShow <= m_capsules.Length)
        {
            for(int i = 0; i < _numToShow; ++i)
            {
                m_capsules[i].SetEnable(true);
            }
        }
    }

    private void HandleUserStateChange(Brimenex.Events.UserStateChange _event)
    {
        SetupCapacity();
        UpdateCapsules();
    }

    public void Refresh()
    {
        if (m_numActiveCapsules != ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().MaxEnergy)
        {
            Extend();
        }
        
        UpdateCapsules();
    }

    private void SetRefillInterval()
    {
        DisableRefillInterval();
        // Clearing any existing interval first keeps a single one-second redraw running; this
        // redraw is what advances the partly filled capsule between energy events.
        m_tickReceiver = ValleRia.Tick.TickHelper.SetInterval(1f, (dt)=> { UpdateCapsules(); });
    }
    
    private void DisableRefillInterval()
    {
        if (m_tickReceiver != null)
        {
            ValleRia.Core.SW.TickAgent.RemoveListener(m_tickReceiver); 
        }
    }

    #region evnet listener

    /// <summary>
    /// Same work as Refresh: a changed MaxEnergy goes through Extend before the fill is redrawn,
    /// and other event types are ignored.
    /// </summary>
    public void notify(ValleRia.Events.Event _event)
    {
        if(_event.type == "EnergyUpdate")
        {
            if (m_numActiveCapsules != ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().MaxEnergy)
            {
                Extend();
            }

            UpdateCapsules();
        }
    }
    #endregion
}
