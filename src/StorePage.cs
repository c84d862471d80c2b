/*
 * Base for the store's pages. It holds the store client handed in by the scene, a private
 * dispatcher for talking to the scene, and the touch flag that gates input. Initialize must run
 * before Enable, because it stores the client and creates the dispatcher that the other methods
 * use. Enable and Disable attach and detach the page as a listener of the store client, and notify
 * routes that client's events to loading gears, a full refresh or the subclass hook.
 */
using UnityEngine;

using ZENLALIA.Store;
using ValleRia.Ads;
using ValleRia.AppStores;
using ValleRia.Events;
using ValleRia.Network.Connectivity;

using Event = ValleRia.Events.Event;

public abstract class StorePage : MonoBehaviour, IEventReceiver, IEventDispatcher
{
	public ScrollingSlider scrollSlider;
	protected bool initialized;
	public bool isTouchEnabled;
	public AudioClip SND_BUTTON_CLICK;
	public AudioClip SND_SCROLLER_BUTTON_CLICK;

	private EventDispatcher m_dispatcher;
	private StoreClient m_storeClient;
	//---------------------------------------------------------------//

	public void Initialize(StoreClient _storeClient)
	{
		m_storeClient = _storeClient;
		// A new dispatcher is made on every call, which drops earlier listeners, so listeners must
		// be added after Initialize, as StoreScene.OpenStorePage does.
		m_dispatcher = new EventDispatcher();
		InitializeCustom();
	}

	private void OnDestroy()
	{
		m_storeClient.Destroy();
	}

	protected virtual void InitializeCustom()
	{
	}

	public void Enable()
	{
		m_storeClient.AddListener(this);
		EnableCustom();
	}

	public void Disable()
	{
		m_storeClient.RemoveListener(this);
		DisableCustom();
	}

	protected virtual void EnableCustom()
	{
	}

	protected virtual void DisableCustom()
	{
	}

	protected void UpdateAll()
	{
		// This runs on UpdateAllElements; pages without a slider only get the animated token
		// refresh.
		if (scrollSlider != null) {
			ScrollItem currentItem = scrollSlider.GetCurrentAnchor();
			if (currentItem != null) {
				currentItem.UpdateStatus();
			}
			scrollSlider.UpdateSubpanels();
		}
		UpdateTokens(true);
	}

	protected void UpdateTokens(bool _animate=true)
	{
		DispatchEvent(new StoreSceneUpdateTokensEvent(_animate));
	}

	protected void OpenStorePage(GameObject gameObject)
	{
		DispatchEvent (new StoreSceneOpenPageEvent (gameObject));
	}

	protected void GoBack()
	{
		DispatchEvent(new StoreSceneGoBackEvent ());
	}

	//---- STORE INTEGRATION ------------------------------------------//

	protected void UnlockItem(string _itemID)
	{
		m_storeClient.UnlockItem(_itemID);
	}
		
	protected void EnableIAPs()
	{
		EnableLoadingGears();
		m_storeClient.EnableIAPs();
	}

	protected void RestoreIAPs()
	{
		EnableLoadingGears();
		m_storeClient.RestoreIAPs();
	}

	protected void BuyIAPItem(Product _product)
	{
		EnableLoadingGears();
		m_storeClient.BuyIAP(_product);
	}

	protected void ShowRewardedAd(int _totalAds, string _placementID, string _reward, int _maxRetryCycles = 2)
	{
		m_storeClient.ShowRewardedAd(_totalAds, _placementID, _reward, _maxRetryCycles);
	}

	protected void EnableLoadingGears()
	{
		DispatchEvent(new StoreSceneShowLoadingGears());
		// Touch goes off while gears show, which also blocks StoreScene's back handling for this
		// page until DisableLoadingGears turns it back on.
		isTouchEnabled = false;
	}

	protected void DisableLoadingGears()
	{
		DispatchEvent(new StoreSceneHideLoadingGears());
		isTouchEnabled = true;
	}

	public void notify(Event _event)
	{
		// Events whose type matches none of these three strings go to notifyCustom, which
		// StoreTokensScene uses for IAP info and ad events.
		if (_event.type == "EnableLoadingGears")
		{
			EnableLoadingGears();
		}
		else if (_event.type == "DisableLoadingGears")
		{
			DisableLoadingGears();
		}
		else if (_event.type == "UpdateAllElements")
		{
			UpdateAll();
		}
		else
		{
			notifyCustom(_event);
		}
	}

	protected virtual void notifyCustom(Event _event)
	{
	}

	public virtual string GetTitleName()
	{
		return string.Empty;
	}

	//---- EVENT DISPATCHER ------------------------------------------//

	public void AddListener(IEventReceiver _listener, int _priority)
	{
		m_dispatcher.AddListener(_listener, _priority);
	}
	
	public void AddListener(IEventReceiver _listener)
	{
		m_dispatcher.AddListener(_listener);
	}

	public void RemoveListener(IEventReceiver _listener)
	{
		m_dispatcher.RemoveListener(_listener);
	}

	public bool HasListener(IEventReceiver _listener)
	{
		return m_dispatcher.HasListener(_listener);
	}

	public void DispatchEvent(Event _event)
	{
		m_dispatcher.DispatchEvent(_event);
	}

	public virtual void ShowOverlay(){}

	public virtual void HideOverlay(){}
}
