using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Serves as an extension for NGUI "UIRect" and "UISprite" entities into an extension of "ILightSprite".
/// </summary>
public static class LightSequenceUtils {


    public static IList<ILightSprite> GetListFromNGUIRects(IEnumerable<UIRect> _items) {
        // Wraps each rect in a new light sprite in the original order; ordering matters for the
        // even and odd split and for runs along the row.
        return _items.ToList().ConvertAll<ILightSprite>((UIRect item) => { return new NGUILightSprite(item); }).ToList();
    }

    public static IList<ILightSprite> GetListFromNGUISprites(IEnumerable<UISprite> _items) {
        // Each sprite is passed on as a rect, then wrapped as above.
        return GetListFromNGUIRects(_items.ToList().ConvertAll<UIRect>((UISprite item) => { return item; }));
    }

}
