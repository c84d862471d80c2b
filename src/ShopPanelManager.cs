using System;
using UnityEngine;
using ZENLALIA.Flow;
using ValleRia.Logging;
using ZENLALIA;

/// <summary>
/// Tracks at most one shop panel at a time through static state shared by all callers.
/// </summary>
public static class ShopPanelManager
{
    private static ShopPanel m_currentPanel = null;

    private static ShopPanel.Type m_currentPanelType;

    private static bool m_panelCurrentlyBeingDestroyed = false;

    // -- Open without referrer

    public static void Open(ShopPanel.Type _panelType)
    {
        Open(_panelType, null, null, null);
    }

    public static void Open(ShopPanel.Type _panelType, ShopPanelActions _customActions)
    {
        Open(_panelType, null, null, _customActions);
    }

    // -- Open with referrer

    public static void Open(ShopPanel.Type _panelType, string _referrer)
    {
        Open(_panelType, null, _referrer, null);
    }

    public static void Open(ShopPanel.Type _panelType, ShopPanelActions _customActions, string _referrer)
    {
        Open(_panelType, null, _referrer, _customActions);
    }

    // -- Open with all parameters

    public static void Open( ShopPanel.Type _panelType, string _gameID, string _referrer, ShopPanelActions _customActions = null )
    {
        // Opening the same panel type again keeps the current panel and skips the open sound and
        // stats hiding.
        bool shouldOpen = CheckDestroyPrevious( _panelType );

        if( shouldOpen )
        {
            ActionFactory.CreateHideStatsPanel( _panelType.ToString() ).Execute();
            ShowPanel( _panelType, CreateShowPanelAction( _panelType, _gameID, _referrer, _customActions ) );
        }
    }

    public static string CurrentPanelName
    {
        get
        {
            if (m_currentPanel == null)
            {
                return null;
            }

            // Reports the panel's own type, which may differ from m_currentPanelType until
            // ShowPanel completes.
            return m_currentPanel.PanelType.ToString();
        }
    }

    /// <summary>
    /// Check if we have a shop open already. If so, close it because we want to open a new one for a different item.
    /// If we are going to open another panel of the same type, return false so we just keep on using the the one already open (maybe the same panel, but to buy another item)
    /// </summary>
    private static bool CheckDestroyPrevious(ShopPanel.Type _panelType)
    {
        // m_currentPanel is not cleared here after Close; ShowPanel replaces it once the new panel
        // is shown.
        if (m_currentPanel != null)
        {
            if (m_currentPanelType != _panelType)
            {
                // If a new panel is being opened (and there is an existing one), 
                // close the current panel BUT preserve it's dinamically assigned custom actions
                m_currentPanel.ClearCustomActions();

                // Close current panel
                m_currentPanel.Close(GetFullReferrer(_panelType.ToString()));

            }
            else
            {
                // If is the same previous panel, it is useless to create a new panel and bother the user with laggy loading animations
                return false;
            }
        }

        return true;
    }

    private static void ShowPanel( ShopPanel.Type _panelType, AbstractShowShopPanel _action )
    {
        SoundManager.instance.PlaySoundOnce( "SND_SHOP_PANEL_OPEN" );

        // The type is recorded before Execute so re-entrant opens during showing compare against
        // the new type.
        m_currentPanelType = _panelType;

        _action.Execute();

        // CreateShowPanelAction returns null for unlisted types, which makes Execute throw here.
        m_currentPanel = _action.ShopPanel;

        m_panelCurrentlyBeingDestroyed = false;
    }

    public static void DestroyCurrentPanel( string _referrer, bool _hideLoadingGears = true )
    {
        // Guards against repeated closes while a close is in progress; ShowPanel resets the flag.
        if( m_panelCurrentlyBeingDestroyed )
        {
            return;
        }

        if( m_currentPanel != null )
        {
            m_panelCurrentlyBeingDestroyed = true;
            m_currentPanel.SetHideLoadingGears( _hideLoadingGears );
            m_currentPanel.Close( GetFullReferrer( _referrer ) );
        }
    }

    public static void ClearCurrentPanelCustomActions()
    {
        if( m_currentPanel != null )
        {
            m_currentPanel.ClearCustomActions();
        }
    }

    private static string GetFullReferrer( string _referrer )
    {
        return AnalyticsHelper.GetClosePanelFullReferrer( _referrer );
    }

    // -- Shop types

    private static AbstractShowShopPanel CreateShowPanelAction( ShopPanel.Type _panelType, string _gameID = null, 
                                                               string _referrer = null, ShopPanelActions _customActions = null )
    {
        AbstractShowShopPanel action = null;

        switch( _panelType )
        {
            case ShopPanel.Type.Energy:
                action = new ShowEnergyShopPanel( _referrer, _customActions );
                break;
            case ShopPanel.Type.Hearts:
                action = new ShowHeartShopPanel( _gameID, _referrer, _customActions );
                break;
            case ShopPanel.Type.GameModes:
                action = new ShowGameModesShopPanel( _referrer, _customActions );
                break;
            case ShopPanel.Type.Tokens:
                action = new ShowTokensShopPanel( _referrer, _customActions );
                break;
            case ShopPanel.Type.Upgrades:
                action = new ShowUpgradesShopPanel( _referrer, _customActions );
                break;
        }

        return action;
    }
}
