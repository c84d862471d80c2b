/* GAME MODES SHOP PANEL
 */

using System;
using ZENLALIA;

/// <summary>
/// Game Modes shop panel
/// </summary>
public class GameModesShopPanel : ShopPanel
{ 
    // -----------------------------
    // Constants
    // -----------------------------
    private const int NUM_BUTTONS = 2;
    /// <summary>
    /// Name templates for scene objects, with the index replacing {0}: button 0 is found as
    /// "gameModes_btn_0" and its price label as "price_lbl_0".
    /// </summary>
    private const string NAME_GAME_MODES_BTN = "gameModes_btn_{0}";
    private const string NAME_DESCR_LABEL = "descr_lbl_{0}";
    private const string NAME_PRICE_LABEL = "price_lbl_{0}";
    private const string NAME_OWNED_LABEL = "owned_lbl_{0}";
    private const string NAME_OWNED_RIBBON = "owned_ribbon_{0}";

	// -----------------------------
	// Private properties
	// -----------------------------	
	private UIButton[] m_gameModesButtons;
	private UILabel[] m_priceLabels;
	private UILabel[] m_ownedLabels;
	private UISprite[] m_ownedRibbons;
	private UIButton m_bottomButton;
    private UILabel[] m_descriptionLabels; 
    /// <summary>
    /// Item IDs share their index with the buttons and labels, so a button's index selects the item
    /// it unlocks.
    /// </summary>
    private string[] m_itemIDs;
    
    // -----------------------------
	// Protected methods
	// -----------------------------		
	/// <summary>
	/// Initialize panel handlers
	/// </summary>
	protected override void InitializeShopCustom()
	{
        // Item IDs are set first, and references are found before the description text and
        // handlers, which index into those arrays.
        SetupItemIDs();
		SetupReferences();
		
		RefreshDescriptionLabels();
		
		SetupHandlers();
		Refresh();
	}
	
	/// <summary>
	/// The panel's type.
	/// </summary>
	public override ShopPanel.Type PanelType
	{
		get { return ShopPanel.Type.GameModes; }
	}

	private void SetupReferences()
	{
        SetupGameModesButtonReferences();
        // Description labels are found under the buttons' transforms, so the button references
        // must already exist.
        SetupDescriptionLabelsReferences();
        SetupPriceLabelReferences();
	}
	
	private void SetupItemIDs()
	{
	    // Index 0 is the single game mode and index 1 the custom workout, the same order the
	    // refresh methods hard-code.
	    m_itemIDs = new string[NUM_BUTTONS];
	    m_itemIDs[0] = "SingleGameMode";
	    m_itemIDs[1] = "CustomWorkout";
	}
	
	private void SetupGameModesButtonReferences()
	{
	    m_gameModesButtons = new UIButton[NUM_BUTTONS];
        for (var i = 0; i < NUM_BUTTONS; i++)
        {
            var entryButtonName = String.Format(NAME_GAME_MODES_BTN, i);
            // GameObject.Find searches the whole scene by name and returns only active objects, so
            // these buttons must be active when the panel initializes.
            m_gameModesButtons[i] = UnityEngine.GameObject.Find(entryButtonName).GetComponent<UIButton>();
        }
	}

    private void SetupDescriptionLabelsReferences()
    {
        m_descriptionLabels = new UILabel[NUM_BUTTONS];
        for (var i = 0; i < NUM_BUTTONS; i++)
        {
            var entryLabelName = String.Format(NAME_DESCR_LABEL, i);
            m_descriptionLabels[i] = m_gameModesButtons[i].transform.FindChild(entryLabelName).GetComponent<UILabel>();
        }
    }

	private void SetupPriceLabelReferences()
	{
		
        m_priceLabels = new UILabel[NUM_BUTTONS];
        for (var i = 0; i < NUM_BUTTONS; i++)
        {
            var priceLabelName = String.Format(NAME_PRICE_LABEL, i);
            m_priceLabels[i] = UnityEngine.GameObject.Find(priceLabelName).GetComponent<UILabel>();
        }		

        // Owned labels and ribbons are looked up per index like the price labels, then passed
        // together to RefreshUnlockablePriceLabel.
        m_ownedLabels = new UILabel[NUM_BUTTONS];
        m_ownedRibbons = new UISprite[NUM_BUTTONS];
        for (var i = 0; i < NUM_BUTTONS; i++)
        {
            var ownedLabelName = String.Format(NAME_OWNED_LABEL, i);
            var ownedRibbonName = String.Format(NAME_OWNED_RIBBON, i);
            m_ownedLabels[i] = UnityEngine.GameObject.Find(ownedLabelName).GetComponent<UILabel>();
            m_ownedRibbons[i] = UnityEngine.GameObject.Find(ownedRibbonName).GetComponent<UISprite>();
        }
	}
	
	private void SetupHandlers()
	{
		EventDelegate toSet = null;
		for(int i = 0; i < m_gameModesButtons.Length; i++)
		{
			// Each button gets its own delegate, bound by method name and carrying its index as
			// the single parameter. Sharing one delegate would give every button the same index.
			toSet = new EventDelegate( this, "OnGameModesButtonTouchOff" );
			toSet.parameters[ 0] = new EventDelegate.Parameter( i );
			m_gameModesButtons[ i].onTouchOff.Add( toSet );
		}
	}

	/// <summary>
	/// Action configuration
	/// </summary>
	protected override void EnableShopCustom()
    {
    }

	/// <summary>
	/// Action configuration
	/// </summary>
	protected override void DisableShopCustom()
	{
	}
	
	/// <summary>
	/// Receives notifications
	/// </summary>
	/// <param name="_event">Sent event.</param>
	protected override void notifyCustom(ValleRia.Events.Event _event)
	{
	}

	// -----------------------------
	// Private methods
	// -----------------------------
	private void OnGameModesButtonTouchOff(int _index)
	{
		// Example: releasing button 1 unlocks "CustomWorkout".
		UnlockItem(m_itemIDs[_index]);
	}
	
	protected override void Refresh()
	{
		RefreshPriceLabels();
	}
	
	private void RefreshDescriptionLabels()
	{        
        // The translated text is formatted with a newline as argument {0}, so a {0} placeholder in
        // the translation becomes a line break.
        m_descriptionLabels[0].text = string.Format(TextManager.Translate("descr_SingleGameMode"), '\n');
        m_descriptionLabels[1].text = string.Format(TextManager.Translate("descr_CustomWorkout"), '\n');		
	}

    private void RefreshPriceLabels()
    {
        // These item IDs are written out literally and must stay in the same order as m_itemIDs.
        RefreshUnlockablePriceLabel("SingleGameMode", m_priceLabels[0], m_ownedLabels[0], m_ownedRibbons[0]);
        RefreshUnlockablePriceLabel("CustomWorkout", m_priceLabels[1], m_ownedLabels[1], m_ownedRibbons[1]);
    }

	/// <summary>
	/// Shows off all of the opaque for the shop
	/// </summary>
	public void ShowOverlay()
	{
		// Every UIPanel under the "Opaque" child fades to full alpha over the configured time with
		// a quad-out ease.
		UIPanel[] panels = transform.FindChild("Opaque").GetComponentsInChildren<UIPanel>();
		
		float fadeTime = Vars.i.GetFloat("flow_overlay_fadein_time");
		for(int i = 0; i < panels.Length; i++)
		{
			Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(1.0f, fadeTime), Interpolation.type.QuadOut), panels[i]);
			
			UnityEngine.BoxCollider2D collider = panels[i].GetComponentInChildren<UnityEngine.BoxCollider2D>();
			// The first BoxCollider2D under each panel is enabled as the fade starts, not after it
			// finishes.
			collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Hides off all the opaque for the shop
	/// </summary>
	public void HideOverlay()
	{
		UIPanel[] panels = transform.FindChild("Opaque").GetComponentsInChildren<UIPanel>();
		
		for(int i = 0; i < panels.Length; i++)
		{
			// Hiding is immediate: alpha drops to 0 with no fade, and the colliders are disabled.
			panels[i].alpha = 0;
			
			UnityEngine.BoxCollider2D collider = panels[i].GetComponentInChildren<UnityEngine.BoxCollider2D>();
			collider.enabled = false;
		}
	}
	
	// -----------------------------
	// Public properties
	// -----------------------------
	/// <summary>
	/// The panel's unique ID.
	/// </summary>
	public override string PanelID
	{
		get { return "GameModesPanel"; }
	}
}
