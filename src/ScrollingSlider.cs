using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

using ValleRia;

/// <summary>
/// ScrollingSlider reponds to drag events and provides index of currently dragged tile
/// </summary>
public class ScrollingSlider : MonoBehaviour
{
    #region Inspector
    public UIGrid scrollGrid = null;
    public UIScrollView scrollView = null;
    UICenterOnChild centerOnChild = null;

    public AudioClip SND_ID_SLIDER_MOVED = null;
    public AudioClip[] wheelSounds = null;
    public AudioClip SND_ID_ITEM_SELECT = null;
    
    public float itemWidth = 400.0f;
    public ScrollItem itemPrefab;
    ScrollItem[] items;

    public UISprite scrollingWheel = null;
    public UISprite lightPrefab = null;
    UISprite[] lights = null;
    public UIPanel scrollingWheelPanel = null;
    UnityEngine.Vector3 scrollingWheelPos;

    public bool isTouchEnabled;
    public UIWidget title;
    public UIPanel panelForUnlocked;
    public UIPanel panelForLocked;

    public float pageMaxScale = 0.815f;
    public float pageMinScale = 0.65f;
    #endregion

    #region Public API
    public void Initialize(string[] allItems, string[] allItemsIcons = null, System.Action<ScrollItem> itemTappedCallback = null, System.Action<ScrollItem> itemSnappedCallback = null)
    {
        scrollingWheelPos = scrollingWheelPanel.transform.localPosition;
        this.allItems = allItems;
        this.allItemsIcons = allItemsIcons;
        // Falls back to the item names as icon names whenever icons are missing or their count
        // differs, so allItemsIcons[i] stays in range.
        if (allItemsIcons == null || allItemsIcons.Length != allItems.Length)
        {
            this.allItemsIcons = allItems;
        }

        SetItemParams();
        CreateItemList();
        this.itemTappedCallback = itemTappedCallback;
        this.itemSnappedCallback = itemSnappedCallback;
        GetFirstAndLastItemPosition();

        //if our anchor is negative, set the anchor to the first item
        currentAnchor = lastAnchor = lastAnchorStatic = lastAnchorStatic >= 0 ? lastAnchorStatic : firstItemIndex;
        CenterNoAnim();

        // Passing false applies the scales instantly and always runs the snap branch, since
        // doAnimate == false forces it.
        SnappedToPageWithAnim(false);

        //prevent clipping for the featured items
        if(currentAnchor > 0)
        {
            // Only shifts when the anchor is past the first item; the offset is added after
            // centring so it is not undone by CenterNoAnim.
            scrollGrid.transform.localPosition += new Vector3(6.0f,0.0f,0.0f);
        }

        SetupButtonColliderReferences();
    }

    void OnEnable()
    {
        this.StartCoroutine("DragWheelWhileDragging");

        scrollingWheelPos = scrollingWheelPanel.transform.localPosition;
        Anims.Cancel(scrollingWheelPanel);
        // Places the wheel 178 units below its rest position, then after 0.2s it slides back up
        // over 0.25s.
        scrollingWheelPanel.transform.localPosition = scrollingWheelPos + Vector3.down * 178f;
        Anims.PerformAfterDelay( new Anims.ActionEase( new Anims.MoveTo( 0.25f, scrollingWheelPos ), Interpolation.type.SineOut ), scrollingWheelPanel, 0.2f );
    }

    void OnDisable()
    {
        this.StopCoroutine("DragWheelWhileDragging");
    }

    public void SetLastAnchor(int a)
    {
        lastAnchorStatic = a;
    }

    public int GetLastAnchor()
    {
        return lastAnchorStatic;
    }

    public T[] GetItemList<T>() where T:ScrollItem
    {
        T[]res=new T[items.Length];
        for(int i=0;i<items.Length;i++)
        {
            res[i]=(T)items[i];
        }
        return res;
    }

    //This one is called from other class
    public void CenterNoAnim()
    {                
        scrollGrid.Reposition();
        // Indexes by lastAnchorStatic, so it must be a valid item index before this is called.
        centerOnChild.CenterOn(items[lastAnchorStatic].transform, true);
    }

    void SetItemParams()
    {
        totalItems = allItems.Length;
        pages = totalItems;         //If we have multiple item per page (2, 3) we will change this
    }

    public void CreateItemList()
    {
        items = new ScrollItem[allItems.Length];

        // At most 11 page lights; with more items several items share one light (see SetLight).
        int totalLights = items.Length > 11 ? 11 : items.Length;
        lights = new UISprite[totalLights];
        float lightOffset = lightPrefab.width * 1.19f;
        // Both branches of the ternary subtract the same half offset, so parity has no effect; for
        // 3 lights with offset 10 this gives x = 15 - 5 = 10, placing lights at -10, 0, 10.
        Vector3 firstLightPos = new Vector3( ((lightOffset * totalLights) / 2.0f) - ((totalLights % 2 == 0) ? (lightOffset / 2.0f) : (lightOffset / 2.0f)) , lightPrefab.transform.localPosition.y, 0);

        int i = 0;
        foreach(string s in allItems)
        {
            //Load item
            ScrollItem item = NGUITools.AddChild(scrollGrid.gameObject, itemPrefab.gameObject).GetComponent<ScrollItem>();
            item.gameObject.name = i.ToString("00") + s;
            item.transform.localPosition += Vector3.right * ( i * itemWidth );
            item.SetParams(s, allItemsIcons[i]);
            items[i] = item;

            //Add backdrop script to be able to tap it
            if (item.GetComponent<Collider2D>() != null || item.GetComponent<Collider>() != null)
            {
                UIEventTrigger uiet = item.gameObject.AddComponent<UIEventTrigger>();
                uiet.onPress.Add(new EventDelegate(this,"OnPress"));
                uiet.onDragOver.Add(new EventDelegate(this,"OnDrag"));
                uiet.onRelease.Add(new EventDelegate(this,"OnRelease"));
                uiet.onClick.Add(new EventDelegate(this, "OnItemTap"));
            }

            //Light
            if (i < totalLights)
            {
                lights[i] = NGUITools.AddChild(scrollingWheel.gameObject, lightPrefab.gameObject).GetComponent<UISprite>();
                lights[i].transform.localPosition = -firstLightPos + Vector3.right * lightOffset * i;
            }

            i++;
        }

        centerOnChild = scrollGrid.GetComponent<UICenterOnChild>();
        // Dragging 30 units is enough to move to the next page instead of snapping back.
        centerOnChild.nextPageThreshold = 30.0f;
        // Runs inside CreateItemList, before Initialize sets the anchors, so lastAnchor is still
        // its previous value (0 at first).
        centerOnChild.CenterOn(items[lastAnchor].transform,false);
        SetLight(lastAnchor);
    }

    public void OnItemTap()
    {
        // Snaps only when the tapped state differs from what is centred, avoiding a re-snap onto
        // the already centred item.
        if(isTouchEnabled == true && itemTappedCallback != null && items[currentAnchor].gameObject != centerOnChild.centeredObject)
        {
            SnappedToPageWithAnim(true);
        }
        else if(isTouchEnabled == true && itemTappedCallback != null)
        {
            itemTappedCallback(items[currentAnchor]);
        }
    }

    //Set corresponding ligth on, and turn off all the others
    void SetLight(int i)
    {
        // Maps the item index onto the light range; with 22 items and 11 lights, item 5 gives
        // round(2.5) = 2 (Unity rounds halves to even).
        int index = Mathf.RoundToInt( Mathf.Lerp( 0, lights.Length, i / (float)items.Length ) );
        // Clamps because the lerp can reach lights.Length for the last items.
        index = Mathf.Min(index, lights.Length - 1);
        lights[lastLightActive].spriteName = "page-off";
        lights[index].spriteName = "page-on";
        lastLightActive = index;
    }
    #endregion

    #region Internal
        
    //Find the position of the first item and the last (to comput scroll view limits)
    void GetFirstAndLastItemPosition()
    {
        // Sentinels assume item positions stay within plus or minus one million units.
        float firstPos = 1000000;
        float lastPos = -1000000;
        for(int i = 0; i < items.Length; i++)
        {
            if (items[i].transform.localPosition.x < firstPos)
            {
                firstPos = items[i].transform.localPosition.x;
                firstItemIndex = i;
            }

            if (items[i].transform.localPosition.x > lastPos)
            {
                lastPos = items[i].transform.localPosition.x;
                lastItemIndex = i;
            }
        }
    }
    
    void DraggingStarted()
    {
        if (title != null)
        {
            //set the title transparency to 0 because scrollview might not be centered, and we need to wait until its snaps to the page in DraggingStopped()
            title.alpha = 0;
        }
        if(panelForUnlocked != null)
        {
            panelForUnlocked.alpha = 0;
            panelForUnlocked.gameObject.SetActive(false);
        }
        if(panelForLocked != null)
        {
            panelForLocked.alpha = 0;
            panelForLocked.gameObject.SetActive(false);
        }

        EnableButtonColliders(false);

        //dont update the page lock icons, or the subpanels - they should already be up to date
    }

    protected int lastAnchorStatic = -1;

    public void UpdateSubpanels()
    {
        if(items == null)
        {
            return;
        }

        // Selects the panel that does not match the lock state to hide, and shows the matching
        // one.
        UIPanel activePanel = items[currentAnchor].IsLocked() ? panelForUnlocked : panelForLocked;
        UIPanel inactivePanel = items[currentAnchor].IsLocked() ? panelForLocked : panelForUnlocked;

        if (activePanel != null)
        {
            activePanel.alpha = 0;
            activePanel.gameObject.SetActive(false);
        }

        if (inactivePanel != null)
        {
            inactivePanel.alpha = 1;
            inactivePanel.gameObject.SetActive(true);
        }
    }

    int GetCenteredIndex()
    {
        for(int i = 0; i < items.Length; i++)
        {
            if(items[i].gameObject == centerOnChild.centeredObject)
            {
                return i;
            }
        }

        // Falls back to the first item when nothing is centred.
        return 0;
    }

    /// <summary>
    /// This function is basically telling us that drag process is over and we need to center our slider to greatest/nearest object
    /// </summary>
    protected virtual void SnappedToPageWithAnim(bool doAnimate)
    {
        //Set state variables
        lastAnchor = currentAnchor;
        // lastAnchor keeps the previous index so the scale pass below can tell whether the centred
        // item changed.
        lastAnchorStatic = currentAnchor = GetCenteredIndex();
        SetLight(currentAnchor);

        //Set the title transparency to 1
        if (title != null)
        {
            Anims.Cancel(title);
            Anims.Perform(new Anims.FadeTo(0.1f, 1), title);
        }

        //set the subpanels
        if (items[currentAnchor].IsLocked() == false && panelForUnlocked != null)
        {
            panelForUnlocked.gameObject.SetActive(true);
            Anims.Cancel(panelForUnlocked);
            Anims.Perform(new Anims.FadeTo(0.1f, 1), panelForUnlocked);
        }
        else if(items[currentAnchor].IsLocked() == true && panelForLocked != null)
        {
            panelForLocked.gameObject.SetActive(true);
            Anims.Cancel(panelForLocked);
            Anims.Perform(new Anims.FadeTo(0.1f, 1), panelForLocked);
        }

        //Call the external callback telling the item has been snapped
        if (itemSnappedCallback != null)
            itemSnappedCallback(items[currentAnchor]);

        //Do snap!!!
        //Do animate only if we are moving!!! otherwise not!
        if (currentAnchor != lastAnchor || doAnimate == false)
        {
            //Play sound
            SoundManager.instance.PlaySoundOnce( SND_ID_SLIDER_MOVED );

            //Put every item in its corresponding size
            float scaleSmall = pageMinScale;
            float scaleBig = pageMaxScale;
            for (int i = 0; i < items.Length; i++)
            {
                if (doAnimate)
                    Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(1.0f, (i == currentAnchor) ? scaleBig : scaleSmall), Interpolation.type.ElasticOut), items[i]);
                else
                    items[i].transform.localScale = Vector3.one * ((i == currentAnchor) ? scaleBig : scaleSmall);

            }
        }

        // Repositions the grid after the scale changes.
        scrollGrid.Reposition();
    }

    public void OnPress()
    {
        if(isTouchEnabled == true)
        {
            pressedPanel = true;
        }
    }

    public void OnPressWheel()
    {
        if(isTouchEnabled == true)
        {
            pressedWheel = true;
        }
    }

    public void OnDrag()
    {
        if(isTouchEnabled == true && pressedPanel == true)
        {
            DraggingStarted();
        }
    }

    IEnumerator DragWheelWhileDragging()
    {
        var currentPosition = (Vector2)scrollView.transform.localPosition;
        var scrollingWheelCounter = 0;
        var scrollingWheelImage = 0;

        while (true)
        {
            var currentX = (int)currentPosition.x;
            var transformX = (int)scrollView.transform.localPosition.x;

            if (currentX != transformX)
            {
                // Faster movement makes x smaller, so the dial flips more often; x ranges from 7
                // when still down to 2 at full speed.
                var x = 7 - (int)Mathf.Lerp(0.0f, 5.0f, Mathf.Abs(currentPosition.x - scrollView.transform.localPosition.x)/150*scrollView.scrollWheelFactor);

                if (++scrollingWheelCounter % x == 0)
                {
                    scrollingWheel.spriteName = "dial-frm-" + ((++scrollingWheelImage) % 2 + 1);
                    // Updates the light from the raw position during drag, before a snap sets the
                    // centred index.
                    SetLight(GetCenteredIndexFromPosition());
                }
                // A random wheel click plays on every frame the scroll view moved a whole unit.
                SoundManager.instance.PlaySoundOnce(wheelSounds[UnityEngine.Random.Range(0, wheelSounds.Length)]);

                currentPosition = (Vector2)scrollView.transform.localPosition;
            }

            yield return null;
        }
    }

    public void OnRelease()
    {
        if(isTouchEnabled == true)
        {
            SnappedToPageWithAnim(true);
        }

        // Press flags are cleared even when touch is disabled, so a later drag will not start from
        // a stale press.
        pressedWheel = false;
        pressedPanel = false;

        // Re-enables the buttons that DraggingStarted turned off.
        EnableButtonColliders(true);
    }

    public void OnDragWheel()
    {
        if(isTouchEnabled && pressedWheel)
        {
            DraggingStarted();
            // Raising the factor speeds the wheel drag; OnReleaseWheel restores it to 1.
            scrollView.scrollWheelFactor = 10;
        }
    }


    public void OnReleaseWheel()
    {
        if(isTouchEnabled == true)
        {
            pressedWheel = false;
            // Forces the nearest item to the centre before reading it in SnappedToPageWithAnim.
            centerOnChild.Recenter(centerOnChild.GetClosest());
            SnappedToPageWithAnim(true);
            scrollView.scrollWheelFactor = 1;

            EnableButtonColliders(true);
        }
    }
    #endregion

    public int GetCenteredIndexFromPosition()
    {
        // Item count cancels out, so this is |(-|x| - w/2) / w| truncated; with w = 400 and x =
        // -900 it gives |(-1100)/400| = 2.
        return Mathf.Abs( (int)( ( -Mathf.Abs(scrollView.transform.localPosition.x) - itemWidth / 2.0f ) / ( itemWidth * allItems.Length ) * allItems.Length ) );
    }

    public ScrollItem GetCurrentAnchor()
    {
        // Logs on every call.
        ValleRia.Core.SW.Logger.Warning("currentAnchor: " + currentAnchor + ", items: " + items, null);

        if (items != null && currentAnchor < items.Length)
        {
            return items[currentAnchor];
        }
        else
        {
            return null;
        }
    }

    /***
     * 
     * Add and remove button targets to disable while sliding
     */
    private void SetupButtonColliderReferences()
    {
        if (backArrowCollider == null)
        {
            //backArrow
            backArrowCollider = GameObject.Find("Arrow").GetComponent<CircleCollider2D>();
        }
        if (tokensCollider == null)
        {
            //tokens
            tokensCollider = GameObject.Find("Button").GetComponent<BoxCollider2D>();
        }
    }

    private void EnableButtonColliders(bool enable)
    {
        if (tokensCollider != null)
        {
            tokensCollider.enabled = enable;
        }

        if (backArrowCollider != null)
        {
            backArrowCollider.enabled = enable;
        }
    }
 
    //Vars
        protected string[] allItems;                //Names of all the items
        protected string[] allItemsIcons;           //Name of all the icons
        protected int totalItems;                   //Total number of items
        protected int pages = 0;                    //Total number of pages of the slider

        
        protected int lastAnchor = 0;               //Last button to which we snapped
        protected int currentAnchor = 0;            //Current button at to which we are snapping
        protected int firstItemIndex = -1;          //Index of the first item on the slider (to compute center of containers)
        protected int lastItemIndex = -1;           //Index of the last item on the slider (to compute center of containers)
        protected int lastLightActive = 0;          //Turned slider's on light

        protected bool pressedWheel = false;		//Is the wheel being dragged?
        protected bool pressedPanel = false;		//Is the panel being dragged?

        Action<ScrollItem> itemTappedCallback;       //External Callback trigger when Item has been tapped and externally reacts to that
        Action<ScrollItem> itemSnappedCallback; //External Callback trigger when a new Item has been snapped and externally reacts to that

        public UnityEngine.CircleCollider2D backArrowCollider = null;
        public UnityEngine.BoxCollider2D tokensCollider = null;
}
