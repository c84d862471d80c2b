/*
 * A footer banner that shows a list of promotional items (offers and expiring promo events) one at
 * a time, with name, discount caption, icon and countdown, sliding in from below and out again.
 * Init copies the list, shows the first item, slides in, starts an 8-second cycle timer when there
 * is more than one item, and listens on the Luminus dispatch proxy. A 1-second tick updates the
 * countdown and moves on when the current item expires. AdvancePromoIndex skips items that should
 * not be shown, and an index of -1 closes the banner. Tapping opens the item's screen and hides
 * the banner until no panels remain open. A matching purchase reloads the list; going offline
 * destroys the banner at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using ZENLALIA.Store;
using ZENLALIA.Flow;
using ValleRia.Events;
using ValleRia.Actions;
using ValleRia.Core;
using ValleRia.Tick;
using ValleRia.Offers;
using ValleRia.PromoCampaigns;
using ValleRia.Application;

namespace ZENLALIA.PromoCampaigns
{
  public class OfferFooterBanner : MonoBehaviour, IEventReceiver
  {
    #region Constants

    /// <summary>
    /// Used for both the slide tweens and the delays that wait for them to finish.
    /// </summary>
    private const float SLIDE_DUR = 0.5f; 

    #endregion


    #region Spotter Variables

    public UISprite m_icon;
    public UILabel  m_itemLbl;
    public UILabel  m_discountLbl;

    public UIPanel m_countdownPanel; 
    public UITable m_countdownTable;
    private LongTimeRollerPanel m_offerCountdown;

    #endregion


    #region Private Variables

    /// <summary>
    /// The reference time passed to OfferUtils.TimeToExpiration for every countdown value.
    /// </summary>
    private DateTime m_initialTime;

    private TickReceiver  m_countdownInterval;
    private TickReceiver  m_cycleInterval;

    private OfferPromoDisplayFactory m_offerDisplayFactory;
    private ITouchFilter             m_touchFilter;

    private IList<AbstractPromotionalItem> m_promoItems;
    private int                            m_currentIndex;
    /// <summary>
    /// Set by Close and CloseNow. It stops countdown updates and keeps the PanelClosed handler from
    /// sliding a closing banner back in.
    /// </summary>
    private bool                           m_destroyed;

    #endregion



    #region Mono Behaviour

    public void Init( IEnumerable<AbstractPromotionalItem> _promos )
    {
      // The items are copied into a list. With an empty input, the CurrentPromo read during Setup
      // throws.
      m_promoItems   = _promos.ToList();
      m_currentIndex = 0;
      m_destroyed    = false;

      m_offerCountdown   = m_countdownPanel.GetComponent<LongTimeRollerPanel>();
      m_offerDisplayFactory = new OfferPromoDisplayFactory();

      Setup();

      PlaceOutside();

      SlideIn();

      // With a single item there is no timed cycling; only expiry in UpdateCountdown calls
      // CyclePromos.
      if ( m_promoItems.Count > 1)
      {
        BeginCycle();
      }

      m_touchFilter = new TouchFilter(true);

      Brimenex.Core.LuminusDispatchProxy.Instance.AddListener(this);
    }



    private void OnDestroy() 
    {
      TickHelper.RemoveReceiver( m_countdownInterval );
      TickHelper.RemoveReceiver( m_cycleInterval     );
      Brimenex.Core.LuminusDispatchProxy.Instance.RemoveListener(this);
      GenericPanelMgr.RemoveListener(this);
      m_touchFilter.Destroy();
    }



    private void BeginCycle()
    {
      // The old receiver is removed first, so repeated calls leave exactly one 8-second interval.
      // BeginCountDown does the same with its 1-second interval.
      TickHelper.RemoveReceiver( m_cycleInterval );

      m_cycleInterval = TickHelper.SetInterval(
        TimeSpan.FromSeconds(8.0),
        CyclePromos
        );
    }



    private void BeginCountDown()
    {
      TickHelper.RemoveReceiver( m_countdownInterval );

      m_countdownInterval = TickHelper.SetInterval(
        TimeSpan.FromSeconds(1.0),
        UpdateCountdown
        );
    }

    #endregion


    #region Setup


    private void PlaceInside()
    {
      transform.localPosition = InPosition;
    }


    private void PlaceOutside()
    {
      transform.localPosition = OutPosition;
    }

    private void Setup()
    {
      m_initialTime = DateTime.UtcNow;

      m_offerCountdown.Initialize();

      var btn = transform.FindChild("frame").GetComponent<UIButton>();

      // OnTouchOff is bound by method name.
      btn.onTouchOff.Add(new EventDelegate(this, "OnTouchOff"));

      ShowCurrentPromoInfo();
    }

    #endregion


    #region Info

    private void ShowCurrentPromoInfo()
    {
      var item = CurrentPromo;

      // If it's an Offer, set the offer info, else (if it's a promo Event), set the Promo info. 

      if ( item is Offer )  
      { 
        ShowOfferInfo(item as Offer);
      } 
      else if ( item is ExpiringPromoEvent )
      {
        ShowExpPromoInfo(item as ExpiringPromoEvent);
      }

      // After the sprite and texts change, the icon is resized and both tables are laid out again
      // to fit.
      m_icon.MakePixelPerfectAndAdapt();

      m_countdownTable.GetComponent<UITable>().Reposition();
      m_itemLbl.transform.parent.GetComponent<UITable>().Reposition();

      // The countdown is restarted and drawn at once, so the new item's time shows without waiting
      // for the first tick.
      BeginCountDown();
      UpdateCountdown();
      ZENLALIAAnalytics.instance.FlowEvent("OfferBannerShown", "offer", GetID(CurrentPromo));
    }


    private string GetID( ValleRia.PromoCampaigns.AbstractPromotionalItem _item )
    {
      // Any item that is not an Offer is cast to ExpiringPromoEvent. Another type would give null,
      // and reading EventID would throw.
      if ( _item is Offer )
      {
        return (_item as Offer).OfferID;
      }
      else
      {
        return (_item as ExpiringPromoEvent).EventID;
      }
    }

    private void ShowOfferInfo(Offer _offer)
    {
      m_itemLbl.text     = StoreUtils.GetProductName( _offer.OriginalItemID ).ToUpperInvariant();
      m_discountLbl.text = StoreUtils.GetRenderedOfferDiscount( _offer );
      m_icon.spriteName  = "offers/" + _offer.OriginalItemID;
    }


    private void ShowExpPromoInfo(ExpiringPromoEvent _event)
    {
      m_itemLbl.text     = _event.DisplayName.ToUpperInvariant();
      m_discountLbl.text = TextManager.Translate("promo_event_caption").ToUpperInvariant();
      m_icon.spriteName  = "offers/" + GetIconName(_event);
    }



    private string GetIconName(ExpiringPromoEvent _event)
    {
      if(_event.DisplayActionType == "double_tokens")
      {
        return "DoubleTokens";
      }
      else if(_event.DisplayActionType == "free_energy")
      {
        return "UnlimitedEnergy";
      }

      return string.Empty;      
    }

    #endregion


    #region Interaction


    private void OnTouchOff()
    {
      // Touches are blocked for one second after an offer opens, so a fast second tap is ignored.
      if ( !m_touchFilter.AreTouchesAllowed ) 
      {
        return;
      }

      if ( CurrentPromo is Offer )
      { 
        ShowOffer( CurrentPromo as Offer );
      } 
      else if ( CurrentPromo is ExpiringPromoEvent )
      {
        ShowPromo( CurrentPromo as ExpiringPromoEvent );
      }
    }



    private void ShowOffer(Offer _offer)
    { 
      IAction disOfferPromo = m_offerDisplayFactory
                                .GetDisplayPromo( _offer, "offer_banner" );

      // When the factory returns a null action there is nothing to show, so the banner stays and
      // touches are not blocked.
      if ( NullAction.ActionIsNull(disOfferPromo) )
      {
        return;
      }

      m_touchFilter.BlockTouches( TimeSpan.FromSeconds(1.0) );

      // The offer display and OnPromoShown run together as one action. The server-unavailable
      // notification panel is passed as the second action.
      ActionFactory.CreateSilentLumConnectionBasedAction(
                      new ConcurrentCompositeAction(disOfferPromo,
                                                    new DelegateAction(OnPromoShown)),
                      ActionFactory.CreateShowNotificationPanel(TextManager.Translate("msgLuminusServerUnavailable"),
                                                                TextManager.Translate("btnOK")))
                   .Execute();
    }



    private void ShowPromo(ExpiringPromoEvent _promo)
    {
      var eventActionController = ValleRia.Application.ServicesByType
                                    .GetService<IEventPromoDisplayFactory>();

      var dispPromoAction = eventActionController.GetDisplayPromo(_promo.PromoObj, true, "offer_banner");

      // Promo events skip the touch block and call OnPromoShown directly after executing.
      dispPromoAction.Execute();

      OnPromoShown();
    }

    #endregion



    #region Visibility


    private void OnPromoShown()
    {
      SlideOut();

      // Cycling stops while the screen is open, but the countdown keeps ticking.
      TickHelper.RemoveReceiver( m_cycleInterval );

      // When the offer/promo screen is closed, restore visibility.

      EventReceiver<PanelClosed> receiver = null;

      // The variable is declared first so the lambda can capture it and later remove its own
      // receiver.
      receiver = new EventReceiver<PanelClosed>( 

        ( PanelClosed _event ) => 
        {
          // This event fires when promos are used, but not when offers.
          if ( _event.TotalOpenPanels == 0 )  
          {
            GenericPanelMgr.RemoveListener(this);
            GenericPanelMgr.RemoveListener(receiver);
            if ( !m_destroyed )
            {
              OnPromoHidden();
            }
          }
        } 
        );

      GenericPanelMgr.AddListener( receiver );
    }



    private void OnPromoHidden()
    {
      SlideIn();

      BeginCycle();
    }



    private void CloseNow()
    {
      m_destroyed = true;

      ZENLALIAAnalytics.instance.UIInteraction("OfferBannerHidden", "auto");
      Destroy(gameObject);
    }



    private void Close()
    {
      m_destroyed = true;

      // The flag is set and both timers are removed before the slide-out, so no tick changes the
      // banner during the one-second wait before it is destroyed.
      TickHelper.RemoveReceiver( m_countdownInterval );
      TickHelper.RemoveReceiver( m_cycleInterval     );

      ( new SequencialCompositeAction(

        new DelegateAction(SlideOut),
        new Delay(1f),
        new DelegateAction(CloseNow)
      )).Execute();
    }




    private void UpdateCountdown( float _dt = 0f )
    {
      if ( m_destroyed )
      {
        return;
      }

      var endOffer = CurrentPromo;

      // The remaining time depends on SW.LastAccessProvider and the time captured in Setup.
      var timeRemain = OfferUtils.TimeToExpiration( endOffer, SW.LastAccessProvider, m_initialTime );

      m_offerCountdown.ShowTime( timeRemain );

      // Under one second left, the banner moves to the next item, or closes when none remain. Once
      // Close has set m_destroyed, later calls return before CurrentPromo is read.
      if ( timeRemain.TotalSeconds < 1 )
      {
        CyclePromos();
      }
    }

    #endregion


    #region Cycle


    private void AdvancePromoIndex()
    {
      bool shouldDisplay = false;

      // The pre-decrement allows Count + 1 steps. With 3 items, tentatives is 5 and the loop runs
      // 4 times, so every item, including the current one, is checked once.
      int tentatives = m_promoItems.Count + 2;

      while ( !shouldDisplay && ( --tentatives > 0 ) ) 
      {
        // The search starts after the current index and wraps to 0. From -1 it starts at item 0.
        m_currentIndex++;

        if ( m_currentIndex >= m_promoItems.Count )
        {
          m_currentIndex = 0;
        }

        // Offers pass through the service-registered display filter. Expiring promo events are
        // shown while at least a second remains before they expire.
        if ( CurrentPromo is Offer )
        {
          // The filter is fetched from the service registry by ID on every check.
          shouldDisplay = ValleRia.Application.ServicesByID
                           .GetService<IOfferDisplayFilter>("offer_banner_display_filter")
                           .ShoulDisplayOffer( CurrentOffer );
        }
        else if( CurrentPromo is ExpiringPromoEvent )
        {
          shouldDisplay = OfferUtils.TimeToExpiration( CurrentPromo, SW.LastAccessProvider, m_initialTime ).TotalSeconds >= 1;
        }
      }

      // If no valid option was found by the end of the cycle, reset to -1.
      // -1 determines that no offers will be shown. It was chosen (as opposed to null)
      // because it allow re-running the display process, in case the filters changes.
      if ( !shouldDisplay )
      {
        m_currentIndex = -1;
      }
    }



    private void CyclePromos( float _dt = 0f )
    {
      // Store the current promo for later comparison.
      var oldPromo = CurrentPromo;

      // Advance index.
      AdvancePromoIndex();
   
      // If there are no more promos to show, close the banner.
      if ( m_currentIndex < 0 )
      {
        Close();
        return;
      }

      // Schedule modification of promo information.
      if ( CurrentPromo == oldPromo )
      ( new SequencialCompositeAction(
        new Delay( SLIDE_DUR ),
        new DelegateAction(ShowCurrentPromoInfo)
      )).Execute();

      // If the current promo is different from the old one,
      // proceed with the animation.
      if ( CurrentPromo != oldPromo )
      {
        SlideOutIn();
      }
    }

    #endregion


    #region Animations


    private void SlideOutIn()
    {
      // The banner slides out, its info is swapped after 0.5 s while it is hidden, and 0.5 s later
      // it slides back in.
      Anims.Perform( gameObject, new Anims.Action[]
      {
        new Anims.Callback( SlideOut ),

        new Anims.Delay( SLIDE_DUR ),

        new Anims.Callback( ShowCurrentPromoInfo ),

        new Anims.Delay( SLIDE_DUR ),

        new Anims.Callback( SlideIn )
      });
    }



    private void SlideIn()
    {
      Anims.Perform( gameObject, new Anims.Action[]
      {
        new Anims.ActionEase( new Anims.MoveTo(SLIDE_DUR, InPosition), Interpolation.type.QuadOut ),
      });
    }



    private void SlideOut()
    {
      Anims.Perform(gameObject, new Anims.Action[]
      {
        new Anims.ActionEase( new Anims.MoveTo(SLIDE_DUR, OutPosition), Interpolation.type.QuadOut ),
      });
    }

    #endregion


    #region Private Properties

    private Offer CurrentOffer
    {
      get { return CurrentPromo as Offer; }
    }


    private AbstractPromotionalItem CurrentPromo
    {
      // An index of -1 throws here, which is why CyclePromos closes the banner as soon as
      // AdvancePromoIndex returns -1.
      get { return m_promoItems[ m_currentIndex ]; }
    }


    private IEnumerable<Offer> AllOffers
    {
      get
      {
        // Only Offer items are kept; HandleTransactionComplete uses them to match a purchase.
        return m_promoItems
                .Where( item => item is Offer )
                .ToList()
                .ConvertAll( item => item as Offer );
      }
    }


    private IList<AbstractPromotionalItem> GetFreshPromos()
    {
      return ZENLALIAPromoCampaigns.Instance.GetPromoItemsToDisplay();
    }


    private Vector3 InPosition
    {
      get
      {
        // The in-position is x 72, 24 units above the bottom edge (half the screen height,
        // negated), with the current z.
        var frame = transform.FindChild("frame").GetComponent<UISprite>();

        //NOTE: The '24' represents 4 pixels of outline and 20 for the cushion distance
        //      away from the edges of asset; modeling after classic OfferBanner.

        return new Vector3(
          72f, 
          -ResolutionHelper.currentHalfScreenHeight + 24, 
          transform.localPosition.z 
        );
      }
    }


    private Vector3 OutPosition
    {
      get 
      { 
        Vector3 pos = InPosition;
        // The out-position is 62 units below the in-position.
        pos.y -= 62; // NOTE: Again, this value is obtained by modeling after classic OfferBanner.
        return pos;
      }
    }

    #endregion


    #region Refresh Logic


    private void Refresh()
    {
      // Stop countdown ticks, which rely on current offer data.
      TickHelper.RemoveReceiver( m_countdownInterval );

      // Ask controller for non-expired promos.
      m_promoItems = GetFreshPromos();

      // Close if there are no valid promos.
      if ( m_promoItems.Count == 0 )
      {
        Close();
        return;
      }

      // Else, restart countdown, cycling, and showing info.
      m_currentIndex = 0;
      CyclePromos();
      BeginCycle();
      BeginCountDown();
      UpdateCountdown();
    }

    #endregion

    #region Event Handling


    private void HandleTransactionComplete( Brimenex.Events.TransactionComplete _event )
    {
      if ( !_event.Success ) 
      {
        return;
      }

      // If an offer was purchased, refresh.

      var item = StoreUtils.GetItemPurchased( _event );

      // A purchase matches an offer by either its purchasable ID or its original item ID.
      foreach ( var offer in AllOffers ) 
      {
        if ( item == offer.PurchasableItemID || item == offer.OriginalItemID )
        {
          Refresh();
        }
      }
    }



    private void HandleConnectionModeChanged(  Brimenex.Events.ConnectionModeChanged _event )
    {
      if ( _event.IsOffline )
      {
        // Going offline destroys the banner at once, without the slide-out or the delay.
        CloseNow();
      }
    }
    #endregion


    #region IEventReceiver

    public void notify( ValleRia.Events.Event _event )
    {
      // Events are matched by their type string and then cast with as.
      if ( _event.type == "TransactionComplete" ) 
      {
        HandleTransactionComplete( _event as Brimenex.Events.TransactionComplete );
        return;
      }
      else if ( _event.type == "ConnectionModeChanged" ) 
      {
        HandleConnectionModeChanged(  _event as Brimenex.Events.ConnectionModeChanged );
      }

    }
    #endregion
   

  }
}
