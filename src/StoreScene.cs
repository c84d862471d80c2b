/*
 * Hosts the store. It creates one store client in Start and hands it to whichever page it opens,
 * keeping a single page current. Opening a page disables the old one and detaches from it, then
 * initializes, listens to and enables the new one, so that page's events reach notify. notify
 * turns those events into token-label updates, page switches, back navigation and loading gears.
 * The small Event subclasses at the end are those messages, told apart by their EVENT_ID strings.
 */
using UnityEngine;

using ZENLALIA;
using ZENLALIA.Flow;
using ZENLALIA.Store;
using ZENLALIA.Scenes;

using Brimenex.Core;
using Brimenex.Content;
using Brimenex.Content.Core;

using ValleRia.Scenes;
using ValleRia.Core;
using ValleRia.Ads;
using ValleRia.Social;
using ValleRia.Events;
using ValleRia.Network;
using ValleRia.Network.Connectivity;

using Event = ValleRia.Events.Event;

public class StoreScene : GraphicLayer
{
	public StorePage storeMinigames, storeMisc, storeTokens, storeGamemodes, storeMainPage;
	StorePage m_currentStorePage;

	public GameObject opaque;
	public Collider[] colliders;
	public Transform tokensLabel;
	public UILabel tokensLabelAmount;
	public Transform mainTitle;
	public UILabel mainTitleLabel;
	public UISprite mainTitleLabelSprite;
	
	private StoreClient m_storeClient;

	private void Start()
	{
		m_storeClient = new ZENLALIA.Store.StoreClient
		(
			StoreActionProviderFactory.GetDefaultProvider(gameObject),
			new SimpleStoreIAPPolicy(true, !AppConfig.LuminusOfflineOnly),
			GetConnectivityDetector()
		);

		OnSceneStarted();
		// Opening the main page here also runs the first-time token label animation, because no
		// page is current yet.
		OpenStorePage(storeMainPage);
		UpdateTokensLabelAmount (false);
		isTouchEnabled = true;
	}

	private IBroadcastingDetector GetConnectivityDetector()
	{
		return ValleRia.Application.ServicesByID.GetService<IBroadcastingDetector>("luminus_connectivity_detector");
	}

	public void DoNothing()
	{
		Debug.Log("Doing nothing");
	}

	public override void OnKeyBack()
	{
		// Back is honoured only when both the scene and the current page accept touch, so it is
		// ignored while a page shows loading gears.
		if (isTouchEnabled && (m_currentStorePage == null || m_currentStorePage.isTouchEnabled))
		{
			BackButtonPressed();
		}
	}

	private void OpenStore(GameObject storeObject)
	{
		StorePage storePage = storeObject.GetComponent<StorePage>();

		// Objects without a StorePage component are ignored.
		if (storePage != null)
		{
			OpenStorePage(storePage);
		}
	}

	public void GoBack()
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);

		// Back from the main page leaves for the main menu behind gears and a background at 0.7;
		// from any other page it returns to the main page.
		if (m_currentStorePage == storeMainPage)
		{
			ShowLoadingGears();
			ShowLoadingBG(0.7f);
			Scenes.Instance.GoToScene("MainMenu", null);
		}
		else
		{
			OpenStorePage(storeMainPage);
		}
	}
	//Button

	public void BackButtonPressed()
	{
		if (isTouchEnabled && (m_currentStorePage == null || m_currentStorePage.isTouchEnabled))
		{
			GoBack();
		}
	}


	//---- PAGES ------------------------------------------//

	public void OpenStorePage(StorePage pageToOpen)
	{
		bool	firstTime = m_currentStorePage == null;

		if(m_currentStorePage != null)
		{
			m_currentStorePage.Disable();
			// The scene stops listening to the old page, so that page's events no longer reach
			// notify.
			m_currentStorePage.RemoveListener(this);
		}

		m_currentStorePage = pageToOpen;
		AnimateMainTitle(pageToOpen.GetTitleName());
		// Initialize runs on every open and replaces the page's dispatcher, so AddListener has to
		// come after it, or the scene would be listening to a discarded dispatcher.
		m_currentStorePage.Initialize(m_storeClient);
		m_currentStorePage.AddListener(this);
		m_currentStorePage.Enable();
		UpdateTokensLabelAmount(false);

		if(firstTime)
		{
			AnimateFirstTime();
		}
	}
	private void AnimateFirstTime()
	{
		// The token label starts 176 units below its rest spot and, after 0.6 seconds, eases up to
		// zero over 0.25 seconds.
		tokensLabel.transform.localPosition = Vector3.down * 176;
		Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.MoveTo(0.25f, Vector3.zero), Interpolation.type.SineIn), tokensLabel, 0.6f);
	}

	void EnableLoadingGears()
	{
		ShowLoadingBG(0.7f);
		ShowLoadingGears();
	}
	
	void DisableLoadingGears()
	{
		ClearLoadingGears();
		HideLoadingBG();
	}

	//---- TITLES ------------------------------------------//

	private void AnimateMainTitle(string newTitle)
	{
		mainTitleLabelSprite.spriteName = newTitle;
		mainTitleLabelSprite.MakePixelPerfect();
		// Both sides are divided by the XHDPI size multiplier after MakePixelPerfect and truncated
		// to int; a 401 by 100 sprite with multiplier 2 ends up 200 by 50.
		mainTitleLabelSprite.SetDimensions((int)(mainTitleLabelSprite.width / ResolutionHelper.GetSizeMultiplierFromXHDPI()), (int)(mainTitleLabelSprite.height / ResolutionHelper.GetSizeMultiplierFromXHDPI()));
	}


	//---- TOKENS ------------------------------------------//

	public void UpdateTokensLabelAmount(bool anim = false)
	{
		tokensLabelAmount.text = ZENLALIALumHelper.Instance.GetPlayerTokens().ToString();
	}


	//---- FLOW STUFF ------------------------------------------//

	private void ProceedFlow()
	{
	}


	//---- LISTENER ------------------------------------------//
	public override void notify(Event _event)
	{
		if (_event.type == StoreSceneUpdateTokensEvent.EVENT_ID)
		{
			StoreSceneUpdateTokensEvent updateTokenEvent = _event as StoreSceneUpdateTokensEvent;
			UpdateTokensLabelAmount(updateTokenEvent.Animate);
		}
		else if (_event.type == StoreSceneOpenPageEvent.EVENT_ID)
		{
			GameObject pageToOpen = (_event as StoreSceneOpenPageEvent).Page; 
			OpenStore(pageToOpen);
		}else if (_event.type == StoreSceneGoBackEvent.EVENT_ID)
		{
			GoBack();
		}else if (_event.type == StoreSceneShowLoadingGears.EVENT_ID)
		{
			EnableLoadingGears();
		}else if (_event.type == StoreSceneHideLoadingGears.EVENT_ID)
		{
			DisableLoadingGears();
		}
	}
}

public class StoreSceneGoBackEvent : Event
{
	public const string EVENT_ID = "StoreSceneGoBack";
	public StoreSceneGoBackEvent() : base(EVENT_ID)
	{
	}
}

public class StoreSceneOpenPageEvent : Event
{
	public const string EVENT_ID = "StoreSceneOpen";
	private GameObject m_page;

	public StoreSceneOpenPageEvent(GameObject _page) : base(EVENT_ID)
	{
		m_page = _page;
	}

	public GameObject Page
	{
		get { return m_page; }
	}
}

public class StoreSceneUpdateTokensEvent : Event
{
	public const string EVENT_ID = "StoreSceneUpdateTokens";
	private bool m_animate;

	public StoreSceneUpdateTokensEvent(bool _animate) : base(EVENT_ID)
	{
		m_animate = _animate;
	}

	public bool Animate
	{
		get { return m_animate; }
	}
}

public class StoreSceneShowLoadingGears : Event
{
	public const string EVENT_ID = "StoreSceneShowLoadingGears";
	public StoreSceneShowLoadingGears() : base(EVENT_ID)
	{
	}
}

public class StoreSceneHideLoadingGears : Event
{
	public const string EVENT_ID = "StoreSceneHideLoadingGears";
	public StoreSceneHideLoadingGears() : base(EVENT_ID)
	{
	}
}
