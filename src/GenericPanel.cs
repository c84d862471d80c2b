/*
 * Builds modal NGUI dialog panels from prefabs loaded from Resources and reports the player's
 * choice through a callback. Each static Create method goes through GetPanel, which picks a
 * parent, instantiates the prefab, shows either the yes/no row or the single-button row, and sets
 * depth and z. The Create method then fills the text and button labels, stores the callback and
 * context, calls Ready and sets Kind. BtnOkPressed and BtnNoPressed build a Notification, may
 * report it to analytics, invoke the callback, play a close sound chosen by Kind and destroy the
 * panel. Kind must be set before a button is pressed, because the close sound depends on it.
 */
using System;

using UnityEngine;

using ValleRia;
using ValleRia.Events;
using ZENLALIA;

public class GenericPanel : GraphicLayer {
	#region Constants
	private const string SND_WOODEN_PANEL_OPEN = "SND_WOODEN_PANEL_OPEN";	
	private const string SND_TOKEN_INFO_PANEL_OPEN = "SND_TOKEN_INFO_PANEL_OPEN";
	private const string SND_WOODEN_PANEL_CLOSE = "SND_WOODEN_PANEL_CLOSE";	
	private const string SND_TOKEN_INFO_PANEL_CLOSE = "SND_TOKEN_INFO_PANEL_CLOSE";
	private const string SND_LEVELUP_PANEL_OPEN = "SND_LEVELUP_PANEL_OPEN";
	#endregion

	#region References
	private UISprite			m_sprocket 				;
	private UISprite 			m_panelFrame 			;
	private GameObject			m_confirmationPanel		;
	private GameObject			m_notificationPanel		;
	public UILabel 				label 					= null;
	public UILabel 				buttonOkLabel			= null;
	public UILabel 				buttonOkConfLabel		= null;
	public UILabel				buttonNoLabel			= null;
	public UIGrid				panelContentsGrid		= null;
	private UISprite			m_resizePanel			= null;
	#endregion

	#region Variables
	/// <summary>
	/// An empty or null context means button presses on a confirmation panel are not reported to
	/// analytics. The short overloads pass string.Empty.
	/// </summary>
	private string				m_context				= null;
	/// <summary>
	/// May be null, in which case both button handlers skip the call.
	/// </summary>
	private callbackDel 		m_callback 				;
	/// <summary>
	/// Set by SetType from GetPanel. It decides which button row is visible and whether presses are
	/// reported.
	/// </summary>
	private type 				m_panelType 			= type.Confirmation;
	/// <summary>
	/// Only Token changes behaviour here: it selects the token close sound in PlayCloseSound.
	/// </summary>
	private PanelKind 			m_panelKind 			= PanelKind.Generic;
	private int xHeight = 2;
	#endregion

	public delegate void callbackDel(Notification n);
	public enum answer {yes, no}
	public enum type {Confirmation, Notification}
	public enum PanelKind {Generic, Token, Level}

	/// <summary>
	/// Passed to the callback and to analytics. The instance field refers to this panel, and
	/// Destroy is called only after the callback returns.
	/// </summary>
	public class Notification {
		public type 	 panelType;
		public string 	 context;
		public answer 	 panelAnswer;
		public GenericPanel instance;
		public PanelKind panelKind;

		/// <summary>
		/// True only for answer.yes, so pressing back, which routes to BtnNoPressed, reads as
		/// declined.
		/// </summary>
		public bool accepted {get {return panelAnswer == answer.yes;}}
	}

	#region Properties
	public PanelKind Kind {
		get { return m_panelKind; }
		set { m_panelKind = value; }
	}

	#endregion

	#region Life Cycle
	/// <summary>
	/// If we are back in android -> close the panel
	/// </summary>
	public override void OnKeyBack(){
		// Back counts as a no answer: the callback receives answer.no and the panel is destroyed
		// just as on a no press.
		BtnNoPressed();
	}

	protected void Awake() {
		Resources.UnloadUnusedAssets();
	
		SetupReferences();
	}

	/// <summary>
	/// Runs in Awake, so m_panelFrame is ready by the time the Create methods hand its transform to
	/// HolidayMgr. The prefab must contain a child named panel-frame, or this throws.
	/// </summary>
	private void SetupReferences() {
		m_panelFrame 		= transform.FindChild("panel-frame").GetComponent<UISprite>();
	}
	#endregion

	#region Panel Creation
	//============================================================
	/// <summary>
	/// Creates the confirmation panel.
	/// </summary>
	/// <returns>The confirmation panel.</returns>
	/// <param name="text">Text.</param>
	/// <param name="buttonOk">Button ok.</param>
	/// <param name="buttonNo">Button no.</param>
	/// <param name="callback">Callback.</param>
	/// <param name="parent">Parent.</param>
	//============================================================
	public static GenericPanel CreateConfirmationPanel(string text, string buttonOk, string buttonNo, callbackDel callback = null, GameObject parent = null) {
		return CreateConfirmationPanel(text, buttonOk, buttonNo, string.Empty, callback, parent);
	}

	/// <summary>
	/// Order matters here. The type and button row are fixed in GetPanel before the labels are set,
	/// and Kind is assigned after Ready. Confirmation panels skip AdjustSize, so long text does not
	/// grow this panel.
	/// </summary>
	public static GenericPanel CreateConfirmationPanel(string text, string buttonOk, string buttonNo, string context, callbackDel callback = null, GameObject parent = null){

		GenericPanel p = GetGenericPanel(type.Confirmation, parent);
		p.SetText(text);
		SetBtnTxt(p.buttonOkConfLabel, buttonOk.ToUpper());
		SetBtnTxt(p.buttonNoLabel, buttonNo.ToUpper());
		p.m_callback = callback;
		p.m_context = context;
		p.Ready();
		p.Kind = PanelKind.Generic;
		SoundManager.instance.PlaySoundOnce(SND_WOODEN_PANEL_OPEN);
		
		ZENLALIA.HolidayMgr.Instance.UpdateGenericPanel(p.m_panelFrame.transform);

		return p;
	}

	public static GenericPanel CreateNotificationPanel(string text, string buttonOk, callbackDel callback = null, GameObject parent = null) {
		return CreateNotificationPanel(text, buttonOk, string.Empty, callback, parent);
	}

	/// <summary>
	/// Unlike the confirmation path, this runs AdjustSize after setting the text, so the frame
	/// grows to fit a tall label before Ready is called.
	/// </summary>
	public static GenericPanel CreateNotificationPanel(string text, string buttonOk, string context, callbackDel callback = null, GameObject parent = null) {
		GenericPanel p = GetGenericPanel(type.Notification, parent);
		
		p.SetText(text);	
		SetBtnTxt(p.buttonOkLabel, buttonOk.ToUpper());	
		p.AdjustSize();
		p.m_callback = callback;
		p.m_context = context;

		p.Ready();
		p.Kind = PanelKind.Generic;
		SoundManager.instance.PlaySoundOnce(SND_WOODEN_PANEL_OPEN);
		
		ZENLALIA.HolidayMgr.Instance.UpdateGenericPanel(p.m_panelFrame.transform);

		return p;
	}

	//============================================================
	/// <summary>
	/// Create tokens info panel - overload for the yes/no panel
	/// </summary>
	//============================================================
	public static GenericPanel CreateTokensInfoPanel (string text, string tokenText, string buttonOk, string buttonNo, callbackDel callback = null, GameObject parent = null) {
		return CreateTokensInfoPanel(text, tokenText, buttonOk, buttonNo, string.Empty, type.Confirmation, callback, parent);
	}

	//============================================================
	/// <summary>
	/// Create tokens info panel - overload for the ok panel
	/// </summary>
	//============================================================
	public static GenericPanel CreateTokensInfoPanel (string text, string tokenText, string buttonOk, callbackDel callback = null, GameObject parent = null) {
		// Passes null for the second button. The shared overload reads button2 only in the
		// confirmation branch, so the null is never dereferenced.
		return CreateTokensInfoPanel(text, tokenText, buttonOk, null, string.Empty, type.Notification, callback, parent);
	}

	/// <summary>
	/// Uses the token prefab and, unlike the generic creators, does not pass the frame to
	/// HolidayMgr. The prefab must contain panel-frame/metal-area/tokens-val_lbl. The tokenText is
	/// uppercased with the invariant culture, while the button texts use the current culture.
	/// </summary>
	public static GenericPanel CreateTokensInfoPanel (string text, string tokenText, string button1, string button2, string context, type type, callbackDel callback = null, GameObject parent = null) {
		GenericPanel p = GetTokensPanel(parent, type);

		p.SetText(text);
		if (type == type.Notification) {
			SetBtnTxt(p.buttonOkLabel, button1.ToUpper());
		} else {
			SetBtnTxt(p.buttonOkConfLabel, button1.ToUpper());
			SetBtnTxt(p.buttonNoLabel, button2.ToUpper());
		}

		p.transform.Find("panel-frame/metal-area/tokens-val_lbl").GetComponent<UILabel>().text = tokenText.ToUpperInvariant();

		p.m_callback = callback;
		p.m_context = context;

		p.Ready();
		p.Kind = PanelKind.Token;
		SoundManager.instance.PlaySoundOnce(SND_TOKEN_INFO_PANEL_OPEN);

		return p;
	}
	
	/// <summary>
	/// Always a notification panel with no context, so its presses are never reported to analytics.
	/// </summary>
	public static GenericPanel CreateLevelUpPanel(string _text, int _level, Brimenex.Resources.ResourceCollection _rewards, string _btnText, callbackDel callback = null, GameObject parent = null){
		GenericPanel p = GetLevelUpPanel(parent);
	
		p.SetText(_text);	
		SetBtnTxt(p.buttonOkLabel, _btnText.ToUpper());
		
		//Set the rewards panel
		string levelName = TextManager.Translate("level_up_title")+_level.ToString();
		p.GetComponent<LevelUpRewardPanel>().Setup(_level, levelName, _rewards);
		// Replaces the depth that GetPanel assigned (the next unused depth plus 250) with a fixed
		// 150.
		p.GetComponent<UIPanel>().depth = 150;

		p.m_callback = callback;
		
		p.Ready();
		
		p.Kind = PanelKind.Level;
		SoundManager.instance.PlaySoundOnce(SND_LEVELUP_PANEL_OPEN);

		return p;
	}
	#endregion

	#region Set Properties
	/// <summary>
	/// Null labels are ignored, so a prefab that lacks a label for a button still builds.
	/// </summary>
	private static void SetBtnTxt(UILabel btn, string txt) {
		if(btn != null) btn.text = txt;
	}

	public void BtnOkPressed() {
		Notification not = new Notification() {panelType = m_panelType, panelAnswer = answer.yes, context = m_context, instance = this};
		// Only confirmation panels with a non-empty context are reported; notification panels
		// never are.
		if(m_panelType == type.Confirmation && !string.IsNullOrEmpty(m_context)) {
			ZENLALIA.ZENLALIAAnalytics.instance.GenericPanelButtonPressed(not);
		}
		
		// The callback runs before the close sound and Destroy, so it can still use not.instance.
		if(m_callback != null) m_callback(not);

		PlayCloseSound();
	
		Destroy(gameObject);
	}

	public void BtnNoPressed() {
		Notification not = new Notification() {panelType = m_panelType, panelAnswer = answer.no, context = m_context, instance = this};
		if(m_panelType == type.Confirmation && !string.IsNullOrEmpty(m_context)) {
			ZENLALIA.ZENLALIAAnalytics.instance.GenericPanelButtonPressed(not);
		}

		if(m_callback != null) m_callback(not);

		PlayCloseSound();
				
		Destroy(gameObject);
	}

	private void PlayCloseSound() {
		// Generic and Level panels share the wooden close sound; only Token panels use the token
		// one.
		if(m_panelKind != PanelKind.Token) SoundManager.instance.PlaySoundOnce(SND_WOODEN_PANEL_CLOSE);
		else SoundManager.instance.PlaySoundOnce(SND_TOKEN_INFO_PANEL_CLOSE);
	}

	//============================================================
	/// <summary>
	/// Sets the text in the message and adjust panel height
	/// </summary>
	//============================================================
	private void SetText (string text) {
		label.text = text;

		int numLines = label.height / label.fontSize; // there is one line at least
		if(m_resizePanel != null && label != null && numLines > 1) {

			// Adjust panel size based on number of lines
			m_resizePanel.height = m_resizePanel.height + ((numLines - 1)*label.fontSize) + xHeight;

		}			
		ValleRia.Logging.Logger.Info("<b>Panel created: <color=#663300>'" + text + "'</color></b>");
	}

	#endregion

	#region Get Panels
	private static GenericPanel GetGenericPanel(type _type, GameObject _parent) {		
		return GetPanel(_parent, _type, "Prefabs/Panels/GenericPanel");
	}
	
	//============================================================
	/// <summary>
	/// Get the tokens panel overload that can be confirmation or notification
	/// </summary>
	//============================================================
	private static GenericPanel GetTokensPanel(GameObject _parent, type _type = type.Notification) {		
		return GetPanel(_parent, _type, "Prefabs/Panels/TokensInfoPanel");
	}

	private static GenericPanel GetLevelUpPanel(GameObject _parent) {		
		return GetPanel(_parent, type.Notification, "Prefabs/Panels/LevelUpRewardPanel");
	}

	/// <summary>
	/// The loaded prefab must carry a GenericPanel component on its root. Depth is set to NGUI's
	/// next unused depth plus 250 so the dialog draws above existing panels. The z position comes
	/// from the value stored under generic_panel_z.
	/// </summary>
	private static GenericPanel GetPanel(GameObject _parent, type _type, string _prefabPath) {		
		_parent = CheckParent(_parent);
		
		GenericPanel p = NGUITools.AddChild(_parent, Resources.Load(_prefabPath) as GameObject).GetComponent<GenericPanel>();
		p.SetType(_type);
		
		UIPanel thisPanel = p.GetComponent<UIPanel>();
		thisPanel.depth = UIPanel.nextUnusedDepth + 250;
		
		float z = Vars.i.GetFloat("generic_panel_z");
		MovePanelToZ(p.gameObject, z);
		
		return p;
	}

	public void SetDepth(int panelDepth) {
		GetComponent<UIPanel>().depth = panelDepth;
	}

	private void Start() {
		this.isTouchEnabled = true;
	}

	/// <summary>
	/// With no parent given, this uses the current UI camera, otherwise the last camera in
	/// UICamera.list, and throws if neither exists. It then walks up from the parent, starting at
	/// the parent itself, to the nearest object with a UIPanel and attaches the dialog there. If
	/// none is found, the original parent is kept. Example: a button nested under a panel root
	/// resolves to that root.
	/// </summary>
	private static GameObject CheckParent(GameObject _parent) {
		if(_parent == null) {
			if(UICamera.current != null) _parent = UICamera.current.gameObject;
			else if(UICamera.list.size > 0) _parent = UICamera.list[UICamera.list.size - 1].gameObject;
			else throw new Exception("Could not find a game object");
		}
		
		UIPanel p = null;
		for(Transform t = _parent.transform; t != null && p == null; t = t.parent) {
			p = t.gameObject.GetComponent<UIPanel>();
		}
		
		_parent = p == null ? _parent : p.gameObject;
		return _parent;
	}
	#endregion

	#region Other
	/// <summary>
	/// Requires the hierarchy panel-frame/panel-contents-grid/buttons-container with confirmation
	/// and notification children. Exactly one of the two is left active.
	/// </summary>
	public void SetType(type _t) {
		Transform 	panelFrame 		= transform.FindChild("panel-frame");
		Transform 	panelContents	= panelFrame.transform.FindChild("panel-contents-grid");
		Transform 	buttonsContainer	= panelContents.transform.FindChild("buttons-container");
		GameObject 	confirmation	= buttonsContainer.transform.FindChild("confirmation").gameObject;
		GameObject 	notification	= buttonsContainer.transform.FindChild("notification").gameObject;
		switch(_t) {
			case type.Confirmation: confirmation.SetActive(true); notification.SetActive(false); break;
			case type.Notification: confirmation.SetActive(false); notification.SetActive(true); break;
		}
		m_panelType = _t;
	}

	//============================================================
	/// <summary>
	/// Resize panel if necessary
	/// </summary>
	//============================================================
	public void AdjustSize() {
		// Labels up to 102 high leave the panel unchanged. For a label 150 high, diff is 48: the
		// buttons container drops 48 units and the frame grows by 48.
		if(label.height > 102) {
			// Panel is bigger, need to increase panel size (and move some elements)
			int diff 				= label.height - 102; 
			UISprite panelFrame 	= transform.FindChild("panel-frame").GetComponent<UISprite>();
			UIWidget buttonsCont	= panelFrame.transform.FindChild("panel-contents-grid").FindChild("buttons-container").GetComponent<UIWidget>();
			float labelOrigY		= label.transform.localPosition.y;
			// The buttons and label move out of the contents grid into the frame before the
			// buttons are shifted. After this call the grid no longer holds them.
			buttonsCont.transform.parent = panelFrame.transform;
			label.transform.parent 		 = panelFrame.transform;
			Vector3 locPos = buttonsCont.transform.localPosition;
			locPos.y -= diff;
			buttonsCont.transform.localPosition = locPos;
			panelFrame.height		+= diff;
		}
	}

	//============================================================
	/// <summary>
	/// Visualy place the panel to the desired z
	/// </summary>
	//============================================================
	private static void MovePanelToZ(GameObject _panel, float _z) {
		// Only z changes; x and y keep the position that AddChild gave.
		Vector3 locPos = _panel.transform.localPosition;
		locPos.z = _z;
		_panel.transform.localPosition = locPos;
	}
	#endregion
}
