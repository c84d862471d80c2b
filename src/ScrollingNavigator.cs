/*
 * Alternates this object's sprite between two dial frames while the sibling "scroll" view's local
 * Y position keeps changing. A coroutine started in OnEnable and stopped in OnDisable polls the
 * position once per frame against the last position it saw.
 */
using UnityEngine;
using System.Collections;

using ValleRia;

/// <summary>
/// ScrollingNavigator swaps the navigator dial frame while the sibling scroll view is moving
/// </summary>
public class ScrollingNavigator : MonoBehaviour
{
    string[]        m_frames;
    UISprite        m_navigator;
    int             m_navigatorFrame=0;
    Vector3         m_previousTouchPosition;
    Vector3         m_currentTouchPosition;
    UIScrollView    m_scrollView;
    bool            m_navigatorDragging = false;

    public event System.Action Scrolled;

    void Awake()
    {
        SetupFrames();
        SetupReferences();
    }

    // Generate the list of frames
    void SetupFrames()
    {
        m_frames = new string[2];
        for(int i=0; i<m_frames.Length; i++)
        {
            // Frame names end in 1 and 2, matching indices 0 and 1.
            m_frames[i] = string.Format("PerformancePanel/dial-frame_{0}", i+1);
        }
    }

    // Set local references
    void SetupReferences()
    {
        m_navigator      = this.GetComponent<UISprite>();
        // Drag needs this sibling view to be found.
        Transform t = transform.parent.FindChild("scroll");
        if (t != null)
        {
            m_scrollView = t.GetComponent<UIScrollView>();
        }
    }

    void OnEnable()
    {
        // The coroutine is started by name so OnDisable can stop it by the same name; re-enabling
        // starts it with a fresh counter.
        this.StartCoroutine("Drag");
    }

    void OnDisable()
    {
        this.StopCoroutine("Drag");
    }

    IEnumerator Drag()
    {
        var currentPosition = (Vector2)LocalScrollviewPos;
        var scrollWheelCounter = 0;

        while (true)
        {
            // Truncating to int ignores movement smaller than one unit.
            if ((int)currentPosition.y != (int)LocalScrollviewPos.y)
            {
                scrollWheelCounter++;

                // The sprite swaps on every sixth frame with movement: the counter reaches 6, then
                // resets to 0.
                if (scrollWheelCounter > 5)
                {
                    // Alternates the index 0, 1, 0, 1.
                    m_navigatorFrame = ++m_navigatorFrame % 2;
                    var spriteName = m_frames[m_navigatorFrame];
                    m_navigator.spriteName = spriteName;
                    scrollWheelCounter = 0;
                }
                currentPosition = (Vector2)LocalScrollviewPos;
            }
            yield return null;
        }
    }

    Vector3 LocalScrollviewPos
    {
        get
        {
            return m_scrollView.transform.localPosition;
        }
    }

    void Update()
    {
    }

	public void OnDragOver()
	{
        m_navigatorDragging = true;
        m_previousTouchPosition = UICamera.lastTouchPosition;
	}

	public void OnDragOut()
	{
        m_navigatorDragging = false;
	}
}
