/*
 * A single on-screen tooltip that fills its label, sizes its frame and collider to fit the text,
 * keeps itself on screen, and destroys itself on request or after a timer. Setup must run before
 * Position, because Position reads the label that Setup caches. It must also run before any
 * listener call, because Setup creates the dispatcher. On destruction it cancels any pending
 * auto-hide timer and dispatches TooltipDestroyed through its own dispatcher.
 */
using System;
using UnityEngine;
using ValleRia.Events;
using ValleRia.Tick;

public class Tooltip : MonoBehaviour, IEventDispatcher
{
    private string              m_tipID;
    private EventDispatcher     m_dispatcher;
    private TickReceiver        m_autoHideReceiver;
    private UILabel             m_label;

    #region Pulic methods

    public void Setup(string _tipID, string _text)
    {
        m_tipID = _tipID;
        // Expects the child path main/lbl_text, and a missing child makes this line throw.
        m_label = gameObject.transform.FindChild("main").FindChild("lbl_text").GetComponent<UILabel>();
        m_label.text = _text;
	
        if (m_dispatcher == null)
        {
            m_dispatcher = new EventDispatcher();
        }
    }

    public void EnableAutohide(TimeSpan _delay)
    {
        // The handle is kept so that OnDestroy can remove the timer if the tooltip is destroyed
        // some other way first.
        m_autoHideReceiver = TickHelper.SetTimeout(_delay, AutoHide);
    }

    public void Hide()
    {
        GameObject.Destroy(gameObject);
    }

    public string TooltipID
    {
        get
        {
            return m_tipID;
        }
    }

    private void AutoHide(float _dt)
    {
        Hide();
    }

    private void OnDestroy()
    {
        TickHelper.RemoveReceiver(m_autoHideReceiver);
        DispatchEvent(new TooltipDestroyed(this));
    }

    #endregion

    #region Event Dispatcher implementation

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

    public void DispatchEvent(ValleRia.Events.Event _event)
    {
        m_dispatcher.DispatchEvent(_event);
    }

    #endregion
    public void Position(Vector3 _pos)
    {
        transform.position = _pos; 
        Transform t = transform.FindChild("main");
        UISprite frame = t.FindChild("frame").GetComponent<UISprite>();
        UISprite bg = t.FindChild("bg").GetComponent<UISprite>();

        UILabel label = m_label;

        //gui resizing
        Vector2 size = label.printedSize;
        // Adds 60 units of padding per axis around the printed text, so 200x40 text gives a
        // 260x100 frame and a 239x74 background.
        frame.width = (int)(size.x + 60);
        frame.height = (int)(size.y + 60);
        bg.width = frame.width - 21;
        bg.height = frame.height - 26;

        BoxCollider2D bc = t.GetComponent<BoxCollider2D>();
        // Half the frame width: the collider is offset right by it and the main child is shifted
        // left by it.
        float bump = frame.width * .5f;
        Vector2 sizerz = bc.size;
        sizerz.x = frame.width;
        sizerz.y = frame.height;
        bc.size = sizerz;
        Vector2 off = bc.offset;
        off.x = bump;
        bc.offset = off;

        //translate because of pivot about top 
        Vector3 rZ = t.localPosition;
        rZ.x -= (int)bump;
        rZ.z = -500; //z translate to ensure it is in front of everything
        t.localPosition = rZ;

        //check x boundary
        float halfScreen = ResolutionHelper.currentScreenWidth * 0.5f;
        float left = transform.localPosition.x + t.localPosition.x;
        float right = transform.localPosition.x + bump;
        // Clamps the tooltip horizontally with a 5-unit margin, so a screen width of 1000 and a
        // bump of 130 put x at -365 or 365.
        if (left <= -halfScreen)
        {
            Vector3 vecze = transform.localPosition;
            vecze.x = -halfScreen + bump + 5;
            transform.localPosition = vecze;
        }
        else if (right >= halfScreen)
        {
            Vector3 vecze = transform.localPosition;
            vecze.x = halfScreen - bump - 5;
            transform.localPosition = vecze;
        }
    }
}
