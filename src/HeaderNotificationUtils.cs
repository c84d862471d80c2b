/*
 * Animates a header notification in from above the top of the screen, holds it, fades it out and
 * then calls back. The transform needs children named notification_bg and frame. The whole object
 * is placed at an in position. The frame is then moved up off screen and eased back to its
 * authored position over 0.7 seconds, while the background and labels fade in.
 */
using UnityEngine;
public static class HeaderNotificationUtils
{
    public static void ShowNotification(Transform _transform,  System.Action _onAnimComplete)
    {
        Vector3 dimensions = Vector3.up * _transform.Find("notification_bg").GetComponent<UISprite>().CalculateBounds().size.y;
        GameObject petbotGo = _transform.Find("frame").gameObject;
        Vector3 initialFramePos = GetInPosition(_transform, dimensions);
        Vector3 outPos = GetOutPosition(_transform, petbotGo, dimensions, initialFramePos);

        _transform.localPosition = initialFramePos;
        
        UISprite bg = _transform.Find("notification_bg").GetComponent<UISprite>();
        // Read before SetInitialFramePosition moves the frame, so the authored position stays the
        // slide target.
        Vector3 targetVisiblePos = petbotGo.transform.localPosition;

        SetInitialFramePosition(petbotGo, outPos);
        SetBgInitialAlpha(bg, 0f);
        SetLabelsAlpha(_transform, 0f);
        Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(0.7f, 1f), Interpolation.type.QuadOut), bg.gameObject);
        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(0.7f, targetVisiblePos), Interpolation.type.QuadOut), petbotGo);
        SetLabelsAlpha(_transform, 1f, true);
        // Runs after the 0.7 second entry tweens; OnShown then waits 2 seconds and fades for 0.5,
        // so the callback fires about 3.2 seconds after ShowNotification.
        Anims.PerformAfterDelay(new Anims.Callback(() => { OnShown(_transform.gameObject, outPos, _onAnimComplete); }), _transform.gameObject, 0.7f);
    }

    private static void SetBgInitialAlpha(UISprite _bg, float _alpha)
    {
        _bg.alpha = _alpha;
    }

    private static void SetInitialFramePosition(GameObject _gameObj, Vector3 _outPosition)
    {
        _gameObj.transform.localPosition = _outPosition;
    }

    private static void SetLabelsAlpha(Transform _transform, float _alpha, bool _animate = false)
    {
        UILabel[] labels = _transform.gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            if (_animate)
            {
                Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(0.7f, _alpha), Interpolation.type.QuadIn), label);
            }
            else
            {
                label.alpha = _alpha;
            }
        }
    }

    private static void OnShown(GameObject _gameObj, Vector3 _outPos, System.Action _onAnimComplete)
    {
        Anims.Perform(new Anims.Action[] {
            new Anims.Delay(2f),
            new Anims.FadeTo(.5f, 0f),
            new Anims.Callback(_onAnimComplete) }
            , _gameObj).Unregistred();
    }

    private static Vector3 GetInPosition(Transform _transform, Vector3 _dimensions)
    {
        GameObject wallet = GameObject.Find("topUI");
        // If an object named topUI exists, the notification sits below its Static anchor by a
        // quarter of the background height, scaled by the resolution multiplier. Otherwise its
        // centre sits half the measured background height below the top edge, so a 100-high
        // background on a 1280-high screen gets y 590.
        if (wallet != null)
        {
            Vector3 pos = wallet.transform.Find("Static").localPosition;
            pos.y -= GetBackgroundHeight(_transform) * .25f / ResolutionHelper.GetSizeMultiplierFromXHDPI();
            return new Vector3(0, pos.y, 0);
        }
        else // fallback to be used in several cases - right now it'll find top UI for minigames only
            return Vector3.up * ((ResolutionHelper.currentScreenHeight / 2f) - (_dimensions.y / 2f));
    }

    private static Vector3 GetOutPosition(Transform _mainTransform, GameObject _petbotGo, Vector3 _dimensions, Vector3 _inPosition)
    {
        // This is math, just figure out where the widget will be and do a translation to get it to go the right distance
        // to the top of the screen
        float extraNeeded = ((ResolutionHelper.currentScreenHeight / 2f) - _inPosition.y + (GetBackgroundHeight(_mainTransform) * .5f)); 
        // This is the frame's local y that puts it half a background height above the top edge.
        // With screen height 1280, in y 600 and background height 100, 640 - 600 + 50 = 90, which
        // is 690 in the parent.
        return new Vector3(_petbotGo.transform.localPosition.x, extraNeeded, 0);
    }

    private static int GetBackgroundHeight(Transform _transform)
    {
        UISprite bg = _transform.Find("notification_bg").GetComponent<UISprite>();
        return bg.height;
    }
}
