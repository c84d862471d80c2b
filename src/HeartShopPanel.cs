/*
 * Shop panel with two purchase buttons for a given minigame: index 0 unlocks the game in m_gameID,
 * and index 1 buys the in-app item FreePass. A bottom button closes the panel and opens the energy
 * panel. Awake caches scene objects and the full and reduced panel heights. InitializeShopCustom
 * then fills the descriptions and icon from m_gameID, decides whether the bottom button shows, and
 * registers click handlers. SetGameID stores the game id and refreshes only the price labels
 * through Refresh.
 */
using System;
using ValleRia;
using ValleRia.Events;
using UnityEngine;
using ValleRia.Actions;

public class HeartShopPanel : ShopPanel
{
	#region Constants

	/// <summary>
	/// All arrays for buttons, prices, owned labels, ribbons and descriptions are sized by this.
	/// Object names are built by substituting the index into the {0} patterns below.
	/// </summary>
	private const int	NUM_BUTTONS			= 2;

	// Names
	private const string NAME_HEART_BTN		= "heart_btn_{0}";
	private const string NAME_DESCR_LABEL	= "descr_lbl_{0}";
	private const string NAME_PRICE_LABEL	= "price_lbl_{0}";
	private const string NAME_OWNED_LABEL	= "owned_lbl_{0}";
	private const string NAME_OWNED_RIBBON	= "owned_ribbon_{0}";
	private const string NAME_GAME_ICON		= "icon_0";

	#endregion

	#region References

	private UISprite							m_panelBG;
	private UISprite							m_titlePanel;	
	private UIButton[]							m_heartButtons;
	private UILabel[]							m_priceLabels;
	private UILabel[]							m_ownedLabels;
	private UISprite[]							m_ownedRibbons;
	private UIButton							m_bottomButton;
	private UILabel[]							m_descriptionLabels;

	#endregion

	#region Vars

	private string 								m_gameID;
	private string 								m_itemID;

	/// <summary>
	/// Start heights are the layout with the bottom button shown. After heights are those minus the
	/// reduction computed in SetupHeights and are used when the button is hidden.
	/// </summary>
	private int m_panelBGStartHeight, m_panelBGAfterHeight;
	private int m_titlePanelStartHeight, m_titlePanelAfterHeight;
	private int m_heightDiff;

	#endregion

	#region Life Cycle

	private void Awake()
	{
		// Fixed item for the second button; both RefreshPriceLabels and the buy handler use it.
		m_itemID	= "FreePass";

		SetupReferences();
		SetupHeights();
	}

	#endregion

	#region Properties
	
	public override Type PanelType
	{
		get
		{
			return Type.Hearts;
		}
	}
	
	protected override void InitializeShopCustom()
	{
		RefreshDescriptionLabels();
		RefreshGameIconInfo();
		RefreshBottomButton();
		SetupHandlers();
	}

	#endregion

	#region Setup

	private void SetupReferences()
	{
		SetupPanelSpritesReferences();
		SetupHeartButtonReferences();
		SetupDescriptionLabelsReferences();
		SetupPriceLabelReferences();
		SetupBottomButtonReference();
	}

	private void SetupHeights()
	{
		m_heightDiff = Vars.i.GetInt( "heart_shop_panel_height_diff" );

		// This extra height is to compensate for the xhdpi adjustment
		int extraHeightForRes = m_heightDiff * (int)ResolutionHelper.GetSizeMultiplierFromXHDPI();

		// The multiplier is cast to int before multiplying, so a fractional multiplier is
		// truncated. Example: a diff of 40 and a multiplier of 2 give 80, so a background 600 high
		// shrinks to 520 when the bottom button is hidden.
		m_panelBGStartHeight = m_panelBG.height;
		m_panelBGAfterHeight = m_panelBGStartHeight - extraHeightForRes;

		m_titlePanelStartHeight = m_titlePanel.height;
		m_titlePanelAfterHeight = m_titlePanelStartHeight - extraHeightForRes;

	}

	public void SetGameID( string _gameID )
	{
		m_gameID				= _gameID;

		Refresh();
	}

	private void SetupPanelSpritesReferences()
	{
		m_panelBG		= transform.FindChild("panel_bg").GetComponent<UISprite>();
		m_titlePanel	= m_panelBG.transform.FindChild("title_panel").GetComponent<UISprite>();
	}
	
	private void SetupHeartButtonReferences()
	{
		m_heartButtons		= new UIButton[NUM_BUTTONS];

		for( int i = 0; i < NUM_BUTTONS; i++ )
		{
			string nameBtn			= string.Format(NAME_HEART_BTN, i);
			// GameObject.Find searches the whole scene and finds only active objects, so each
			// named button must exist and be active when Awake runs.
			m_heartButtons[i]		= GameObject.Find(nameBtn).GetComponent<UIButton>();
		}
	}
	
	private void SetupDescriptionLabelsReferences()
	{		
		m_descriptionLabels		= new UILabel[NUM_BUTTONS];

		for( int i = 0; i < NUM_BUTTONS; i++ )
		{			
			string nameDescrLabel	= string.Format(NAME_DESCR_LABEL, i);

			// Description labels are looked up under their own button rather than scene-wide, so
			// their names only need to be unique within that button.
			m_descriptionLabels[i]	= m_heartButtons[i].transform.FindChild(nameDescrLabel).GetComponent<UILabel>();
		}
	}

	private void SetupPriceLabelReferences()
	{
		m_priceLabels			= new UILabel[NUM_BUTTONS];
		for( int i = 0; i < NUM_BUTTONS; i++ )
		{
			string namePriceLabel	= string.Format(NAME_PRICE_LABEL, i);

			m_priceLabels[i]		= GameObject.Find(namePriceLabel).GetComponent<UILabel>();
			// Price and owned labels start hidden; the ribbons are left as they are.
			m_priceLabels[i].gameObject.SetActive(false);
		}

		m_ownedLabels			= new UILabel[NUM_BUTTONS];
		m_ownedRibbons			= new UISprite[NUM_BUTTONS];

		for( int i = 0; i < NUM_BUTTONS; i++ )
		{
			string nameOwnedLabel	= string.Format(NAME_OWNED_LABEL, i);
			string nameOwnedRibbon	= string.Format(NAME_OWNED_RIBBON, i);

			m_ownedLabels[i]		= GameObject.Find(nameOwnedLabel).GetComponent<UILabel>();
			m_ownedLabels[i].gameObject.SetActive(false);
			m_ownedRibbons[i]		= GameObject.Find(nameOwnedRibbon).GetComponent<UISprite>();
		}
	}	

	private void SetupBottomButtonReference()
	{
		m_bottomButton			= GameObject.Find("bot_btn").GetComponent<UIButton>();
	}

	private void SetupHandlers()
	{
		EventDelegate ed		= null;

		for( int i = 0; i < m_heartButtons.Length; i++ )
		{
			// NGUI resolves the handler by method name, so renaming OnHeartButtonTouchOff breaks
			// this binding. The bound parameter passes each button's index.
			ed						= new EventDelegate( this, "OnHeartButtonTouchOff" );
			ed.parameters[0]		= new EventDelegate.Parameter(i);

			m_heartButtons[i].onTouchOff.Add( ed );
		}

		ed						= new EventDelegate( this, "OnBottomButtonTouchOff" );
		m_bottomButton.onTouchOff.Add( ed );
	}

	#endregion

	#region Update

	protected override void EnableShopCustom()
	{
		EnableIAPs();
	}
	
	protected override void DisableShopCustom()
	{
	}
	
	protected override void notifyCustom(ValleRia.Events.Event _event)
	{
	}

	#endregion

	#region Callbacks

	private void OnHeartButtonTouchOff( int _index )
	{
		// The index follows the button order from SetupHeartButtonReferences: heart_btn_0 unlocks,
		// and any other index buys.
		if( _index == 0 ) // Unlock button
		{
			UnlockItem( m_gameID );
		}
		else // Buy button
		{
			BuyIAPItem( m_itemID );
		}
	}

	private void OnBottomButtonTouchOff()
	{
		// Runs in sequence: close this panel with the string HeartsPanel_EnergyButton, wait 0.2
		// seconds, then show the energy panel, passing this object's name.
		IAction nextActions = new SequencialCompositeAction(
		                                                    new DelegateAction<string>(Close, "HeartsPanel_EnergyButton"),
		                                                    new Delay(TimeSpan.FromSeconds(0.2)),
		                                                    ZENLALIA.Flow.ActionFactory.CreateShowEnergyPanel(name));
		nextActions.Execute();
	}

	#endregion

	#region Other 

	private void EnableBottomButton( bool _enable )
	{
		m_bottomButton.gameObject.SetActive( _enable );
		SetSize( _enable );
	}

	/// <summary>
	/// A hidden button means the reduced heights from SetupHeights; a shown button restores the
	/// heights read in Awake.
	/// </summary>
	private void SetSize( bool _enable )
	{
		if( !_enable )
		{
			m_panelBG.height = m_panelBGAfterHeight;
			m_titlePanel.height = m_titlePanelAfterHeight;
		}
		else
		{
			m_panelBG.height = m_panelBGStartHeight;
			m_titlePanel.height = m_titlePanelStartHeight;
		}
	}
	
	#endregion

	#region Refresh

	/// <summary>
	/// SetGameID does not update the descriptions or the icon; they change only when
	/// InitializeShopCustom runs.
	/// </summary>
	protected override void Refresh()
	{
		RefreshPriceLabels();
	}

	private void RefreshGameIconInfo()
	{
		string name						= MinigameInfo.GetName(m_gameID);

		UISprite icon					= GameObject.Find(NAME_GAME_ICON).GetComponent<UISprite>();
		// The sprite name is the game id itself, so the atlas needs a sprite named after each game
		// id.
		icon.spriteName					= m_gameID;
	}

	private void RefreshDescriptionLabels()
	{		
		string minigameName					= MinigameInfo.GetName(m_gameID);
		
		// The first format argument is the minigame name and the second is a double quote. The
		// FreePass text gets a newline as its argument.
		m_descriptionLabels[0].text			= string.Format(TextManager.Translate("store_descr_ClockworkHeart"), minigameName, "\"");			
		m_descriptionLabels[1].text			= string.Format(TextManager.Translate("store_descr_FreePass"), '\n');
	}
	
	private void RefreshPriceLabels()
	{
		RefreshUnlockablePriceLabel(m_gameID, m_priceLabels[0], m_ownedLabels[0], m_ownedRibbons[0]);
		RefreshIAPPriceLabel(m_itemID, m_priceLabels[1], m_ownedLabels[1], m_ownedRibbons[1]);
	}

	private void RefreshBottomButton()
	{
		ZENLALIA.IEnergyMgr energyMgr = ValleRia.Application.ServicesByType.GetService<ZENLALIA.IEnergyMgr>();

		int energy				= energyMgr.Energy;
		int maxEnergy			= energyMgr.MaxEnergy;

		// Example: energy 3 of a maximum of 5 shows the button at full height, while energy 5 of 5
		// hides it and shrinks the panel.
		if(energy < maxEnergy)
			EnableBottomButton(true);
		else
			EnableBottomButton(false);
	}

	#endregion

	public override string PanelID {
		get {return "HeartsPanel";}
	}
}
